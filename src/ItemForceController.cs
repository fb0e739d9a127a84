/*
 * Launches a thrown object once at Start along one of four directions chosen by
 * currentDirectionValue, then spins it around pivot each physics step, on a random axis at a
 * random speed, until it is smashed.
 */
using UnityEngine;

public class ItemForceController : MonoBehaviour
{
    public float forceVelue;
    public Rigidbody itemRb;
    public DestroyController destroyController;
    public Transform pivot;
    int randomRotationID;
    [HideInInspector]
    public int currentDirectionValue;
    Vector3[] rotations = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down, Vector3.one };
    float randRotateForce;

    void Start()
    {
        // Values 0 and 1 throw up and to one side; 2 and 3 throw wider, divided by 1.3, so with
        // forceVelue 130 case 2 adds (100, 120, 0). Any other value adds no force.
        switch (currentDirectionValue)
        {
            case 0:
                {
                    itemRb.AddForce(new Vector3(0.5f, 1.0f, 0.0f) * forceVelue);
                }
                break;
            case 1:
                {
                    itemRb.AddForce(new Vector3(-0.5f, 1.0f, 0.0f) * forceVelue);
                }
                break;
            case 2:
                {
                    itemRb.AddForce(new Vector3(1.0f, 1.2f, 0.0f) * forceVelue / 1.3f);
                }
                break;
            case 3:
                {
                    itemRb.AddForce(new Vector3(-1.0f, 1.2f, 0.0f) * forceVelue / 1.3f);
                }
                break;
        }
        randomRotationID = Random.Range(0, rotations.Length);
        randRotateForce = Random.Range(150f, 300f);
    }

    void FixedUpdate()
    {
        if (destroyController.isSmashed == false)
        {
            transform.RotateAround(pivot.position, rotations[randomRotationID], randRotateForce * Time.deltaTime);
        }
    }
}
