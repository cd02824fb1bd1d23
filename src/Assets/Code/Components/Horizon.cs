using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// The ground the player moves along.
    /// </summary>
    public class Horizon : MonoBehaviour
    {
    }
}
