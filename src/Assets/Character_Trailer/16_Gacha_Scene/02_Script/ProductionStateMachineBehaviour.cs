/*
 * Forwards animator state-entry callbacks to the ProductionController that registered itself here;
 * until one registers, entries are ignored.
 */
using UnityEngine;

public class ProductionStateMachineBehaviour : StateMachineBehaviour
{
    private ProductionController mController;

    public void SetController(ProductionController iController)
    {
        mController = iController;
    }

    override public void OnStateEnter(Animator iAnimator, AnimatorStateInfo iStateInfo, int iLayerIndex)
    {
        if (mController != null)
        {
            mController.OnStateEnter(iAnimator, iStateInfo);
        }
    }
}
