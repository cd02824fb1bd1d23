using UnityEngine;

namespace Assets.Code.UI
{
    /// <summary>
    /// The game scene's UI root, which PublicUserData needs present.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
    }
}
