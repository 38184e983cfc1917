/*
 * Shows the player's rubies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Coins
{
    /// <summary>
    /// A scene singleton: Awake stores this object in Instance so other code can reach the ruby
    /// display.
    /// </summary>
    public class RubyDisplay : MonoBehaviour
    {
        public static RubyDisplay Instance { get; private set; }
        public Text Text;

        public void Awake()
        {
            Instance = this;
        }

        public void Update()
        {
            // Rewrites the label every frame from MasterOfCoin's ruby property, so
            // MasterOfCoin.Instance must already be set by its Awake.
            Text.text = MasterOfCoin.Instance.RubyValue.CurrentValue.ToString();
        }
    }
}
