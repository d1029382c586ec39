using UnityEngine;

/// <summary>
/// One phase of a day, run by the PhasesManager: Begin once, Loop every frame until it answers true,
/// then End hands on the next phase.
/// </summary>
public interface Phase
{
	void Begin();

	bool Loop();

	Phase End();

	Color ReturnLightColor();
}
