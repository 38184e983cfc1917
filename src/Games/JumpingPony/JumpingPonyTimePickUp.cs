/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;

namespace Assets.Scripts.Games.JumpingPony
{
    public class JumpingPonyTimePickUp : MonoBehaviour
    {
    }
}
