/*
 * Carries a fight reward, its opening message text and a chest prefab name as public fields for
 * showing a chest window.
 */
using UnityEngine;
using evbenia.UI;

public class ChestWindowParams : BaseWindowShowParams
{
    public ChestWindowParams(FightStatReward reward, string openMessage, string prefab)
    {
        this.reward = reward;
        this.openMessage = openMessage;
        this.prefab = prefab;
    }

    public string prefab;
    public string openMessage;
    public FightStatReward reward;
}
