/*
 * Variant of the top-based scroller whose visible area is the space between a header and a footer
 * rather than everything below the header.
 */
using UnityEngine;

public class MidBasedScroller : TopBasedScroller
{
	public int footerSize = 0;
	/// <summary>
	/// When set, Start leaves the panel's clip range and this object's position untouched.
	/// </summary>
	public bool bHandledSetted = false;
	protected override void Start () {
		screenWidth = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * (Screen.width);
		_panel = (UIPanel)transform.parent.GetComponent<UIPanel>();
		_panel.clipping = UIDrawCall.Clipping.AlphaClip;
		
		if(!bHandledSetted)
		{
			// The clip window is centred at (footerSize - headerSize) / 2, which is integer
			// division. Its height is the screen height minus both bars.
			_panel.clipRange = new Vector4(0, (footerSize - headerSize) / 2, screenWidth, screenHeight - headerSize - footerSize);
			// With screenHeight 720 and headerSize 100, the content starts at y = 360 - 100 - 5 =
			// 255.
			transform.localPosition = new Vector3(transform.localPosition.x, (screenHeight/2) - headerSize - 5, transform.localPosition.z); 
		}
	}
	
	protected override void CreatePooledItens()
	{
		foreach(GameObject go in arrPooledRows)
		{
			Object.Destroy(go.gameObject);
		}
		
		arrPooledRows.Clear();
		firstShowingIndex = 0;
		goHolder.localPosition = Vector3.zero;
		// With screenHeight 720, header 100, footer 100 and rowSize 100: 520 / 100 = 5, plus 2
		// spare rows gives 7.
		totalPooledItens = ((((int)Mathf.RoundToInt(screenHeight)) - headerSize - footerSize )/ rowSize) + 2;
		
		if(_totalItens < totalPooledItens)
		totalPooledItens = _totalItens;
		
		for (int i = arrPooledRows.Count; i < totalPooledItens; i++)
		{
			GameObject go = Instantiate(rowPrefab) as GameObject;
			arrPooledRows.Add(go);
		}
		
		OrganizeRows();
	}
	
	protected override void CalcMaxSlider()
	{
		// Scroll limit equals the total content height minus the visible height between the bars,
		// and it never goes below 0.
		_maxSlider = (_totalItens * rowSize) - (((int)Mathf.RoundToInt(screenHeight)) - headerSize - footerSize);
		if(_maxSlider < 0)
			_maxSlider = 0;
		
		CreatePooledItens();
	}
}
