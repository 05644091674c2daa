// Stand-in for the vehicle's mesh deformation, the receiver of DamageParts' messages: it keeps the
// meshes it is sent and whether they are deformed; no mesh is changed.
using UnityEngine;

public class MeshDeformation : MonoBehaviour
{
    public MeshFilter[] deformMeshes = new MeshFilter[0];
    public bool deformed;
    int count;

    void SetDeformMeshesLength(int length)
    {
        deformMeshes = new MeshFilter[length];
        count = 0;
    }

    void SetDeformMeshes(MeshFilter mesh)
    {
        deformMeshes[count++] = mesh;
    }

    void SetDeformation()
    {
        deformed = count > 0;
    }

    void ResetDeformMeshes()
    {
        SetDeformMeshesLength(0);
    }
}
