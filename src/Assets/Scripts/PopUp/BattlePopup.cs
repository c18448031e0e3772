using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows the two combatants' names and fades once. It then changes to the Battle scene, resetting
/// the popup with FadeInstantly when that transition's fade completes, just before the scene loads.
/// </summary>
public class BattlePopup : PopUp
{
    [SerializeField] private TMP_Text playerText;
    [SerializeField] private TMP_Text enemyText;

    public void StartPopUp(string playerName, string enemyName)
    {
        playerText.text = playerName;
        enemyText.text = enemyName;
        FadeOnce(
            () =>
            {
                SceneChanger.MyInstance.ChangeScene("Battle", () => FadeInstantly());
            });
    }
}
