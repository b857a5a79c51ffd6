using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the animated cash value every frame.
/// </summary>
public class CashVisualizer : MonoBehaviour {

    Text label;

	// Use this for initialization
	void Awake ()
    {
        label = GetComponent<Text>();
	
	}
	void Start()
	{
        label.text = CashManager.visualizedCashValue.ToString();

	}
	// Update is called once per frame
	void Update () {
        label.text = CashManager.visualizedCashValue.ToString();
	
	}
}
