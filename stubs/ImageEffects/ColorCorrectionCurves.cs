// Stands in for Unity Standard Assets' ColorCorrectionCurves image effect: a plain behaviour toggled by enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
    }
}
