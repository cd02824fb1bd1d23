/*
 * Draws two wire boxes in the editor: green for the bar and yellow for the box, each at its
 * inspector-set centre and size.
 */
using UnityEngine;

public class MyGizmos : MonoBehaviour {

    public Vector3 boxPos;
    public Vector3 boxSize;

    public Vector3 barPos;
    public Vector3 barSize;

    void OnDrawGizmos ()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(barPos, barSize);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(boxPos, boxSize);
    }
}
