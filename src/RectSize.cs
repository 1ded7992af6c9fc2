/*
 * At start, copies the canvas RectTransform's sizeDelta onto this object's RectTransform.
 */
using UnityEngine;

public class RectSize : MonoBehaviour
{
	public RectTransform _canvasRect;
		
	void Start()
	{
		RectTransform _backBar = gameObject.GetComponent<RectTransform>();
		_backBar.sizeDelta = _canvasRect.sizeDelta;
	}
}
