/*
 * Bakes the skinned mesh's current pose into a mesh and assigns it to the object's mesh collider,
 * so collisions follow the animated shape whenever UpdateCollider is called.
 */
using UnityEngine;

public class MeshColliderUpdate : MonoBehaviour
{
    private SkinnedMeshRenderer meshRenderer;
    private MeshCollider collider;
    private Mesh curMesh;

    void FixedUpdate() { }

    // Use this for initialization
    void Awake()
    {
        meshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
        collider = gameObject.GetComponent<MeshCollider>();
    }

    /// <summary>
    /// Update and bake the mesh to collider
    /// </summary>
    public void UpdateCollider()
    {
        // One mesh is created lazily and reused on every call.
        if (curMesh == null)
        {
            curMesh = new Mesh();
        }
        meshRenderer.BakeMesh(curMesh);
        // Clearing sharedMesh first forces the collider to rebuild from the reused mesh instance.
        collider.sharedMesh = null;
        collider.sharedMesh = curMesh;
    }
}
