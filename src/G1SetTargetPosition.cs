/*
 * Converts a grid coordinate into the world-space centre of the matching cell in G1ButtonData.
 */
using UnityEngine;

public class G1SetTargetPosition : MonoBehaviour
{
    [Header("脚本")] public G1ButtonData buttonData;
    //传入index数值，返回这个index对于的Button的中间位置
    public Vector3 SetPosition(ref Vector2 targetPositionNumber)
    {

        // A coordinate missing from Buttons leaves button null, and the method returns
        // Vector3.zero.
        buttonData.Buttons.TryGetValue(targetPositionNumber, out GameObject button);

        if (button != null)
        {
            var rectTransform = button.GetComponent<RectTransform>();
            // rect.center is in the RectTransform's local space, so TransformPoint turns it into a
            // world point. The result always gets z = 1.
            Vector2 buttonPosition = rectTransform.TransformPoint(rectTransform.rect.center);

            return new Vector3(buttonPosition.x, buttonPosition.y, 1);
        }
        else
        {
            return Vector3.zero;
        }
    }
}
