/*
 * Party member row on the result screen that shows the level before and after.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPartyMemberViewer : PartyMemberViewer
{
    [SerializeField]
    private Text _currentLevelLabel;

    [SerializeField]
    private Text _resultLevelLabel;

    public void Set(int monsterId, int currentLevel, int resultLevel)
    {
        // Only the two level labels are written, for example "3" and "5".
        _currentLevelLabel.text = string.Format("{0}", currentLevel);
        _resultLevelLabel.text = string.Format("{0}", resultLevel);
    }

    private void Start()
    {
        
    }

    private void Update()
    {

    }
}
