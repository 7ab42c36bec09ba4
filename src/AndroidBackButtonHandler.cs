/*
 * Registers its object on the back-button manager's stack while enabled; InvokeBackCommand then
 * runs any ButtonBehaviour click, followed by the Button's onClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidBackButtonHandler : MonoBehaviour
{
    private void OnEnable()
    {
        if (AndroidBackButtonManager.Instance)
        {
            AndroidBackButtonManager.Instance.AddHandlerToStack(this);
        }
    }

    private void OnDisable()
    {
        if (AndroidBackButtonManager.Instance)
        {
            AndroidBackButtonManager.Instance.RemoveHandlerFromStack(this);
        }
    }

    public void InvokeBackCommand()
    {
        if (GetComponent<ButtonBehaviour>())
        {
            GetComponent<ButtonBehaviour>().OnPointerClick(null);
        }

        // Requires a Button on the same object, or this throws.
        GetComponent<Button>().onClick.Invoke();
    }
}
