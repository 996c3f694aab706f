/*
 * Vertical list that reuses a small pool of row objects under goHolder. Setting totalItens
 * recomputes the scroll limit and rebuilds the pool. Update reads mouse drags: a vertical drag
 * scrolls goHolder, and a horizontal drag moves the selected row. UpdateDisplayList moves a row
 * that has scrolled off one edge to the other edge and asks UpdateRowCallback to refill it.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class TopBasedScroller : MonoBehaviour
{
	/// <summary>
	/// Parent of all pooled rows. Its local y is the scroll offset, where 0 is the top and
	/// _maxSlider is the bottom.
	/// </summary>
	public Transform goHolder;
	protected int _maxSlider;
	public int headerSize;
	public int rowSize;
	public GameObject rowPrefab;
	/// <summary>
	/// headerWithStatusBar is never used in this class.
	/// </summary>
	protected int headerWithStatusBar;

	protected UIPanel _panel;
	protected float _deltaY;
	protected float _lastY;
	
	public float speed = 5.0f;
	protected float _lastX;
	protected float _deltaX;
	protected bool _MovingOnX = false;
	
	protected bool _dragging;
	protected List <GameObject> arrPooledRows = new List<GameObject>();

	protected int totalPooledItens;
	/// <summary>
	/// Index of the data item shown in the topmost pooled row.
	/// </summary>
	protected int firstShowingIndex;
	protected float screenHeight = ExtrasGlobal.maxHeight;
	protected float screenWidth = 0;
	protected GameObject _selectedRow;
	
	protected int _totalItens;
	public int totalItens{
		get{
			return _totalItens;
		}
		
		// Assigning a count destroys and recreates every pooled row, so goHolder, rowPrefab and
		// rowSize must already be set.
		set{
			_totalItens = value;
			CalcMaxSlider();
		}
		
	}

	/// <summary>
	/// Called with a row and its data index whenever a row is laid out or recycled. The owner fills
	/// in the row's content here.
	/// </summary>
	public System.Action <GameObject, int> UpdateRowCallback;
	/// <summary>
	/// Called with the row when a horizontal swipe is released past a third of the screen width.
	/// </summary>
	public System.Action <GameObject> OnDeleteCallback;
	
	// Use this for initialization
	protected virtual void Start ()
	{
		screenWidth = Mathf.RoundToInt((float)ExtrasGlobal.maxHeight / (float)Screen.height * Screen.width);
		_panel = (UIPanel)transform.parent.GetComponent<UIPanel>();
		_panel.clipping = UIDrawCall.Clipping.AlphaClip;
		// The clip window is the full virtual width and height, centred half a screen below the
		// header.
		_panel.clipRange = new Vector4(0 ,((-screenHeight / 2) - headerSize), screenWidth, screenHeight);

		transform.localPosition = new Vector3(transform.localPosition.x, -headerSize, transform.localPosition.z); 
	}
	
	protected virtual void CreatePooledItens()
	{
		
		foreach(GameObject go in arrPooledRows)
		{
			Object.Destroy(go.gameObject);
		}
		
		arrPooledRows.Clear();
		firstShowingIndex = 0;
		goHolder.localPosition = Vector3.zero;
		// With screenHeight 720, headerSize 100 and rowSize 100, (720 - 100) / 100 + 2 = 8 rows,
		// fewer if there are fewer items.
		totalPooledItens = ((((int)Mathf.RoundToInt(screenHeight)) - headerSize )/ rowSize) + 2;
		
		if(_totalItens < totalPooledItens)
		totalPooledItens = _totalItens;
		
		for (int i = arrPooledRows.Count; i < totalPooledItens; i++)
		{
			GameObject go = Instantiate(rowPrefab)  as GameObject ;
			arrPooledRows.Add(go);
		}
		
		OrganizeRows();
	}
	protected virtual void OrganizeRows()
	{
		for (int i = 0; i < arrPooledRows.Count; i++)
		{
			GameObject go = arrPooledRows[i];
			go.transform.parent = goHolder;
			go.transform.localScale = Vector3.one;
			// Rows stack downward at one rowSize apart. z is -2 for every row.
			go.transform.localPosition = new Vector3(0, i * -rowSize, -2);

			if(UpdateRowCallback != null)
			UpdateRowCallback(go, i);
		}
	}
	
	protected virtual void CalcMaxSlider()
	{
		// Example: 20 items of 100 with 620 visible units gives a limit of 1380.
		_maxSlider = (_totalItens * rowSize) - (((int)Mathf.RoundToInt(screenHeight)) - headerSize);
		if(_maxSlider < 0)
			_maxSlider = 0;
		
		CreatePooledItens();
	}
	
	protected virtual void UpdateRow(GameObject pRow, int pIndex)
	{
		if(UpdateRowCallback != null)
			UpdateRowCallback(pRow, pIndex);
	}
	
	/// <summary>
	/// Recycles at most one row per call, so a fast scroll catches up over several frames.
	/// </summary>
	protected virtual void UpdateDisplayList()
	{
		foreach (GameObject go in arrPooledRows)
		{
			// A row more than one rowSize above the top is moved to the bottom slot, unless that
			// slot would go past the last item.
			if(go.transform.localPosition.y + goHolder.localPosition.y > rowSize)
			{
				if(totalPooledItens + firstShowingIndex >= totalItens)
				{
					//reach end limit
					return;
				}
						
				go.transform.localPosition = new Vector3(0 , -rowSize * (totalPooledItens + firstShowingIndex), -2);
				UpdateRow(go, (totalPooledItens + firstShowingIndex));
				firstShowingIndex++;
				return;
			}else if(go.transform.localPosition.y + goHolder.localPosition.y < ((-totalPooledItens + 1) * rowSize))
			{
				if(firstShowingIndex - 1 < 0)
				{
					//reach start limit
					return;
				}
				
				firstShowingIndex--;
				go.transform.localPosition = new Vector3(0, -rowSize * firstShowingIndex, -2);
				UpdateRow(go, firstShowingIndex); 
				
				return;
			}
		}	
	}
	
	public void SetSelectedRow(GameObject pRow)
	{
		_selectedRow = pRow;
	}
	
	protected virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_lastY = Input.mousePosition.y;
			_lastX = Input.mousePosition.x;
			_deltaY = 0;
			_deltaX = 0;	
		}else if (Input.GetMouseButton(0))
		{
			if(!_dragging)
			{
				// Vertical movement of more than 20 pixels is tested first, so it wins over
				// horizontal movement. A horizontal swipe can start only when a row is selected.
				if (Mathf.Abs(_lastY - Input.mousePosition.y) > 20)
				{
					_dragging = true;
					_MovingOnX = false;
				}
				if(!_dragging && _selectedRow != null)
				{
					if(Mathf.Abs(_lastX - Input.mousePosition.x) > 20)
					{
						_dragging = true;
						_MovingOnX = true;
					}		
				}
			}	
			else if (!_MovingOnX)
			{
				_deltaY = _lastY - Input.mousePosition.y;
				// Limits movement to one row per frame, which keeps UpdateDisplayList's single
				// recycle per call in step with the scroll.
				if(_deltaY > rowSize)
					_deltaY = rowSize;					
				else if (_deltaY < -rowSize)
					_deltaY = -rowSize;
				
				// Dragging upward makes _deltaY negative, which raises goHolder and scrolls the
				// content up.
				goHolder.localPosition = new Vector3(0, goHolder.localPosition.y - _deltaY, 0);
				_lastY = Input.mousePosition.y;
				
				UpdateDisplayList();
			}else if (_selectedRow != null)
			{
				_deltaX = _lastX - Input.mousePosition.x;

				float _newX = _selectedRow.transform.localPosition.x - _deltaX;
				// The row can only slide right from its rest position.
				if(_newX < 0) _newX = 0;
				
				_selectedRow.transform.localPosition = new Vector3(_newX , _selectedRow.transform.localPosition.y, _selectedRow.transform.localPosition.z);
				
				_lastX = Input.mousePosition.x;
			}
			
		}else if (Input.GetMouseButtonUp(0))
		{
			_dragging = false;	
			
			if(_selectedRow != null)
			{
				if(_MovingOnX)
				{
					// Stops any return animation still running, so that the new tween does not
					// fight an old one.
					if(HOTween.IsTweening(_selectedRow.transform))
					{
						HOTween.Kill(_selectedRow.transform);
					}
					
					//delete but
					if(_selectedRow.transform.localPosition.x > (screenWidth *(1.0f/3.0f)))
					{
						if(OnDeleteCallback != null)
							OnDeleteCallback(_selectedRow);
					}
					
					// Whether or not the delete callback fired, the row slides back to x = 0 over
					// 0.3 seconds and is deselected.
					HOTween.To (_selectedRow.transform, 0.3f, new TweenParms().Prop("localPosition",
																					new Vector3(0 , _selectedRow.transform.localPosition.y, _selectedRow.transform.localPosition.z)));
					_selectedRow = null;
				}	
			}
			
			_MovingOnX = false;
		}

		// Past either end, the list eases back toward 0 or _maxSlider, and momentum is not
		// applied.
		if(goHolder.localPosition.y < 0)
		{
			goHolder.localPosition = Vector3.Lerp(goHolder.localPosition, Vector3.zero , Time.deltaTime * speed);
		}else if (goHolder.localPosition.y > _maxSlider)
		{				
			goHolder.localPosition = Vector3.Lerp(goHolder.localPosition, new Vector3(0 , _maxSlider, 0) , Time.deltaTime * speed);
		}else
		{
			if(!_dragging && _deltaY != 0)
			{
				goHolder.localPosition = new Vector3(0, goHolder.localPosition.y - _deltaY, 0);
				// After release, the last drag delta keeps scrolling and shrinks by a factor of (1
				// - 3 * deltaTime) each frame.
				_deltaY = _deltaY - (_deltaY) * (Time.deltaTime * 3);
				UpdateDisplayList();
			}else
			UpdateDisplayList();
		}
	}
}
