/*
 * Screen frame with no content logic of its own: it closes itself through GameSceneController and
 * listens to the device back button only while enabled.
 */
using UnityEngine;

public class MultiQuest : BaseUIFrame
{
    public void OnClickBackButton()
    {
        GameSceneController.Instance.CloseUi(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
