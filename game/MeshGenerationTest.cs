/*
 * Builds a four-corner mesh over the playing grid, skins it to a set of bone transforms, and makes
 * its vertices wave each frame. Start replaces the MeshFilter's mesh and places the vertices at
 * the grid's corner fields at height 6. SetNewBones then computes bind poses, sets up a
 * SkinnedMeshRenderer on the same mesh and assigns bone weights. Update overwrites every vertex
 * height with a sine wave, or with a flat 0, and applies newBones once when doSetNewBones is
 * ticked.
 */
using UnityEngine;

public class MeshGenerationTest : MonoBehaviour
{
    public Vector3[] newVertices;
    public Vector2[] newUV;
    public int[] newTriangles;
    public Transform[] bones;
    public Transform[] newBones;
    public bool doSetNewBones;

    public bool enableWhobble = true;
    public float sclTime =1;
    public float sclWhobble =10;
    public int modTime = 4;

    // -------------------------------------------------------
    void Start()
    {
        // Adds a MeshFilter if one is missing, so the GetComponent call below always finds one.
        if (GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
        }

        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = mf.mesh;

        bool test = (mesh != null);

        // A fresh Mesh replaces whatever the filter held, and the inspector arrays supply its UVs
        // and triangles.
        mesh = new Mesh();
        mf.mesh = mesh;

        float height = 6;

        EnvironmentManager env = GameObject.Find("EnvironmentManager").GetComponent<EnvironmentManager>();
        Vector2 temp = env.CalculateActualFieldPosByGridValues(0, 0); //  returns x / y
        // newVertices needs at least four entries, and the returned Vector2's y is used as world
        // z. The corners go (0,0), (fieldWidth-1,0), (fieldWidth-1,fieldHeight-1),
        // (0,fieldHeight-1), which walks around the edge in the order that newTriangles indexes.
        newVertices[0] = new Vector3(temp.x, height, temp.y);

        temp = env.CalculateActualFieldPosByGridValues(EnvironmentManager.fieldWidth - 1, 0); //  returns x / y
        newVertices[1] = new Vector3(temp.x, height, temp.y);

        temp = env.CalculateActualFieldPosByGridValues(EnvironmentManager.fieldWidth - 1, EnvironmentManager.fieldHeight - 1); //  returns x / y
        newVertices[2] = new Vector3(temp.x, height, temp.y);

        temp = env.CalculateActualFieldPosByGridValues(0, EnvironmentManager.fieldHeight - 1); //  returns x / y
        newVertices[3] = new Vector3(temp.x, height, temp.y);

        mesh.vertices = newVertices;
        mesh.uv = newUV;
        // Triangles are assigned after the vertices, because Unity checks triangle indices against
        // the current vertex count.
        mesh.triangles = newTriangles;

        mesh = mf.mesh;

        // bones must not be empty, because weight generation reads bones[0].
        SetNewBones(bones);
    }

    // ------------------------------------------------------------------------------
    void Update()
    {

        Mesh mesh = GetComponent<MeshFilter>().mesh;
        
        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;

        // (i % modTime) shifts each vertex's phase: with the defaults 1, 10 and 4 and Time.time at
        // 0, vertex 1 gets sin(1) * 10 ≈ 8.41. modTime 0 would throw a DivideByZeroException.
        // Either branch replaces the height of 6 set in Start.
        for (int i = 0; i < vertices.Length; i++)
        {
            if (enableWhobble)
            {
                vertices[i].y = Mathf.Sin(Time.time * sclTime + (i % modTime)) * sclWhobble;
            }
            else
            {
                vertices[i].y = 0; 
            }
        }

        // Mesh.vertices returns a copy, so the edited array has to be written back.
        mesh.vertices = vertices;

        if (doSetNewBones)
        {
            SetNewBones(newBones);
            // Cleared after use, so each tick of the flag swaps the bones only once.
            doSetNewBones = false;
        }
    }

    // -------------------------------------------------------------------------------
    void SetNewBones (Transform[] _newBones)
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Transform[] _bones = _newBones;
        Matrix4x4[] bindposes = new Matrix4x4[_bones.Length];

        for (int i = 0; i < _bones.Length; i++)
        {
            // Each bind pose maps this object's space into the bone's space as the transforms
            // stand right now, which makes the current bone layout the rest pose.
            bindposes[i] = _bones[i].worldToLocalMatrix * transform.localToWorldMatrix;
        }

        mesh.bindposes = bindposes;

        if (GetComponent<SkinnedMeshRenderer>() == null)
        {
            gameObject.AddComponent<SkinnedMeshRenderer>();
        }

        SkinnedMeshRenderer SMR = GetComponent<SkinnedMeshRenderer>();
        // Bones are set on the renderer before GenerateBoneWeights runs, because it reads
        // smr.bones.
        SMR.bones = _bones;
        SMR.sharedMesh = mesh;

        GenerateBoneWeights();
    }
    // -------------------------------------------------------------------------------
    private void GenerateBoneWeights()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();

        BoneWeight[] _weights = new BoneWeight[mesh.vertices.Length];

        // preallocations
        Vector3 meshPos = new Vector3();
        Vector2 meshPos2 = new Vector2();
        Vector2 bonePos = new Vector2();
 
        Matrix4x4 matrix = transform.localToWorldMatrix;

        for (int i = 0; i < _weights.Length; i++)
        {
            // Each vertex is taken into world space and compared with the bones on the XZ plane
            // only; height is ignored.
            meshPos = transform.TransformPoint(mesh.vertices[i]);
            meshPos2.Set(meshPos.x, meshPos.z);

            // find closest bones
            int firstIndex = 0;
            Transform firstTransform = smr.bones[firstIndex];
            float firstWeight = 1;

            int secondIndex = 0;
            Transform secondTransform = smr.bones[firstIndex];
            float secondWeight = 1;
            
            int thridIndex = 0;
            Transform thirdTransform = smr.bones[firstIndex];
            float thirdWeight = 1;

            int fourthIndex = 0;
            Transform fourthTransform = smr.bones[firstIndex];
            float fourthWeight = 1;


            // A bone is only taken when it is nearer than the bone in the first slot, and each
            // take shifts the earlier picks down one slot. For example, with bone distances 5, 3,
            // 4 and 1: bone 1 beats bone 0, bone 2 at distance 4 is never kept, and bone 3 beats
            // bone 1, leaving the slots as 3, 1, 0, 0.
            for (int j = 0; j < smr.bones.Length; j++)
            {
                Transform currTransform = smr.bones[j];

                bonePos.Set(firstTransform.position.x, firstTransform.position.z);
                float firstDist = Vector2.Distance(meshPos2, bonePos);

                bonePos.Set(currTransform.position.x, currTransform.position.z);
                float currDist = Vector2.Distance(meshPos2, bonePos);

                if (currDist < firstDist)
                {
                    fourthTransform = thirdTransform;
                    fourthIndex = thridIndex;
                    fourthWeight = thirdWeight;

                    thirdTransform = secondTransform;
                    thridIndex = secondIndex;
                    thirdWeight = secondWeight;

                    secondTransform = firstTransform;
                    secondIndex = firstIndex;
                    secondWeight = firstWeight;

                    firstTransform = currTransform;
                    firstIndex = j;
                }
            }

            // All four weights start at 1 and are only moved between slots, so the sum is 4 and
            // each stored weight is 0.25; slots still holding index 0 add their share to bone 0.
            float completeWeight = firstWeight + secondWeight + thirdWeight + fourthWeight;

            _weights[i].boneIndex0 = firstIndex;
            _weights[i].weight0 = firstWeight / completeWeight;

            _weights[i].boneIndex1 = secondIndex;
            _weights[i].weight1 = secondWeight / completeWeight;

            _weights[i].boneIndex2 = thridIndex;
            _weights[i].weight2 = thirdWeight / completeWeight;

            _weights[i].boneIndex3 = fourthIndex;
            _weights[i].weight3 = fourthWeight / completeWeight;
        }

        mesh.boneWeights = _weights;
    }
}
