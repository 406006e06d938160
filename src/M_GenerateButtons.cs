/*
 * Builds, reveals and clears answer buttons as children of this object. SetAnswerButton clones
 * ModelButton once per option, and ShowButtons then fades the clones in one after another.
 */
using System.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M_GenerateButtons : MonoBehaviour
{
    [Tooltip("模板按钮")]
    public Button ModelButton;
    [Tooltip("出现时间")]
    [SerializeField]
    private float Duration;
    public async Task SetAnswerButton(QuestionANDAnswerString data)
    {
        GameObject[] buttons = new GameObject[data.Chooses.Count];
        for (int i = 0; i < data.Chooses.Count; i++)
        {
            GameObject button = Instantiate(ModelButton.gameObject, transform);
            // Buttons stack downward 150 units apart: 0, -150 and -300 for three options.
            button.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -150 * i, 0);
            button.GetComponentInChildren<TextMeshProUGUI>().text = data.Chooses[i];
            buttons[i] = button;
        }
        await ShowButtons(buttons);
    }
    public async Task ShowButtons(GameObject[] buttons)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.InBounce);
            // Each fade starts Duration seconds after the previous one, e.g. 0.5 gives a 500 ms
            // wait. The method returns only after the final wait.
            await Task.Delay((int)(Duration * 1000));
        }
    }
    public void CleanButton()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during this loop and every child is reached.
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
    public void OpenButton()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
        }
    }
}
