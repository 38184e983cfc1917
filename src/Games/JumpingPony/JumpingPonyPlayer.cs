/*
 * Holds the jump performer and stores the facing direction in the sign of the x scale.
 */
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Games.JumpingPony
{
    public class JumpingPonyPlayer : MonoBehaviour
    {
        public JumpPerformer JumpPerformer;

        public bool FacingRight
        {
            get
            {
                return transform.localScale.x > 0;
            }
            set
            {
                // Flips the x scale only when the facing changes; a scale x of 0 reads as facing
                // left.
                if ((value && !FacingRight) || (!value && FacingRight))
                {
                    var scale = transform.localScale;
                    scale.x = -scale.x;
                    transform.localScale = scale;
                }
            }
        }
    }
}
