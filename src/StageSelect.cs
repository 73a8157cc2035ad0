/*
 * Drives the stage-select grid. Button i selects stage i+1 through UIManager. Each time the panel
 * is enabled, the buttons are locked or unlocked from the stored cleared-stage index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelect : MonoBehaviour
{
    [SerializeField] UIManager uIManager;
    [SerializeField] RectTransform paenl;
    [SerializeField] Button[] bttn;
    [SerializeField] RectTransform center;
    [SerializeField] Sprite[] btnSprites = new Sprite[4];

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < bttn.Length; i++)
        {
            // The copy gives each lambda its own stage number instead of the shared loop variable.
            int selectIndex = i + 1;
            bttn[i].onClick.AddListener(() => StageIndexSet(selectIndex));
        }
    }

    void OnEnable()
    {
        GameManager.clearStage = UserData.GetClearStageIndex();

        // Index 0 is skipped, so stage 1's button keeps its Inspector state.
        for (int i = 1; i < bttn.Length; i++)
        {
            // Button 29, stage 30, uses sprites 2 and 3; the others use sprites 0 and 1.
            if (i == 29)
            {
                // With clearStage 5, buttons 1 to 4 (stages 2 to 5) are open and every button from
                // 5 on is locked.
                if (i > GameManager.clearStage - 1)
                {
                    bttn[i].image.sprite = btnSprites[3];
                    bttn[i].enabled = false;
                }
                else
                {
                    bttn[i].image.sprite = btnSprites[2];
                    bttn[i].enabled = true;
                }
            }
            else
            {
                if (i > GameManager.clearStage - 1)
                {
                    bttn[i].image.sprite = btnSprites[1];
                    bttn[i].enabled = false;
                }
                else
                {
                    bttn[i].image.sprite = btnSprites[0];
                    bttn[i].enabled = true;
                }

            }
        }
    }

    //index값 넘겨주는 함수 
    void StageIndexSet(int index)
    {
        uIManager.SelectStageIndex(index);
    }
}
