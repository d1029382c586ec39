using UnityEngine;

public partial class SplashScript_Legacy {

	// The stamp left where a particle outlived its emitter's energy.
	public Transform splash;
}
