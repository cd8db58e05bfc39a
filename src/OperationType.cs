/*
 * Holds one gate's operation, operand and one-shot active flag, which CareerRushPlayer reads.
 */
using UnityEngine;

public class OperationType : MonoBehaviour {

    public type_operation type;
    public int number;
    public bool active;
    public OperationType other_collider;

    void Start()
    {
        active = true;
    }

}
