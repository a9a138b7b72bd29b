/*
 * Shows a confirm/cancel prompt: SetupTask moves any given objects under the left area and stores
 * the text and both actions, and ButtonClick runs the action for the pressed button and then
 * destroys the box, whichever button was passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TaskBox : MonoBehaviour
{
    public Transform tranLeftParts;
    public Text txtDescribe;
    public Button btnConfirm;
    public Button btnCancel;

    private Action confirmAction;
    private Action cancelAction;

    public void SetupTask(GameObject[] _leftParts, string _describe, Action _confirmAction, Action _cancelAction)
    {
        if (_leftParts != null)
        {
            foreach (GameObject _part in _leftParts)
            {
                _part.transform.SetParent(tranLeftParts);
            }
        }
        txtDescribe.text = _describe;
        confirmAction = _confirmAction;
        cancelAction = _cancelAction;
    }

    public void ButtonClick(Button _btn)
    {
        if (_btn == btnConfirm)
        {
            confirmAction();
        }
        else if (_btn == btnCancel)
        {
            cancelAction();
        }
        Destroy(gameObject);
    }
}
