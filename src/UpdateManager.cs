/*
 * Shows its first child as an update prompt when CheckVersion.NeedUpdate reports one. Closing
 * hides this object and calls CheckVersion.SetUpdateRequest.
 */
using UnityEngine;

public class UpdateManager : MonoBehaviour
{
    void Start()
    {
        if (CheckVersion.NeedUpdate())
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

	public void Close()
    {
        gameObject.SetActive(false);
        CheckVersion.SetUpdateRequest();
    }

    public void OpenStore()
    {
        MenuManager.instance.OpenStore();
        Close();
    }
}
