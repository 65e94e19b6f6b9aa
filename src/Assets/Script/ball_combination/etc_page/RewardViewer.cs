/*
 * Reward slot that shows or hides its icon and count label together.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardViewer : MonoBehaviour
{
    [SerializeField]
    private Image _back;

    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Text _countLabel;

    public void Set(int count)
    {
        _icon.gameObject.SetActive(true);
        _countLabel.gameObject.SetActive(true);
        // The count is written as a plain number, for example 5 becomes "5". _back is not touched
        // by Set or Clear.
        _countLabel.text = string.Format("{0}", count);
    }

    public void Clear()
    {
        _icon.gameObject.SetActive(false);
        _countLabel.gameObject.SetActive(false);
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
