using UnityEngine;

public class MeshColliderUpdate : MonoBehaviour
{
    private SkinnedMeshRenderer meshRenderer;
    private MeshCollider collider;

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
        Mesh curMesh = new Mesh();
        meshRenderer.BakeMesh(curMesh);
        collider.sharedMesh = null;
        collider.sharedMesh = curMesh;
    }
}
