/*
 * A scrollable list widget that keeps its items under a generated child object and moves that
 * child each frame. Items go in through AddListElement into a multi-bounds component on the child,
 * and its combined bounds are compared with this object's collider bounds to decide whether
 * scrolling applies and how far the content overshoots an edge. Input events set a dragging flag
 * and mouse anchors, then Update moves the child by the drag delta and applies rubber banding,
 * momentum, forced autoscroll or a damped spring, wrapping end elements in looping mode.
 * Horizontal lists also snap page by page on release, raise MUIListPageChanged and place filled
 * and empty pill markers. Pills are only built or moved once Init, run from Start, has set
 * isInitialized.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MUIMultiBounds))]
[RequireComponent(typeof(MUIDepthSpacer))]
[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class MUIList : MUIElement {
	/// <summary>
	/// Defines the visible window. UpdateColliderSize gives it width by height with zero depth, and
	/// Init finds or adds one when it is unassigned.
	/// </summary>
	public BoxCollider boxCollider;
	/// <summary>
	/// Lives on the list parent and is reached through the boundsObject property, which creates the
	/// parent on first use.
	/// </summary>
	private MUIMultiBounds _boundsObject;
	/// <summary>
	/// Vertical uses UpdateVerticalScrolling; any other value uses the horizontal path, which alone
	/// has paging, pills, looping, momentum and autoscroll.
	/// </summary>
	public MUIListDirection scrollDirection;

	/// <summary>
	/// Read only in ResetDefaultValues, where false sets spring force and damping to zero, so a
	/// change takes effect at the next Init or Clear.
	/// </summary>
	public bool springy = true;
	/// <summary>
	/// When set, releasing a horizontal drag keeps scrollVel, and Update slides the list by it
	/// instead of running the spring.
	/// </summary>
	public bool momentum;
	/// <summary>
	/// Consulted only while dragging horizontally; momentum and autoscroll wrap elements whether or
	/// not it is set.
	/// </summary>
	public bool looping;
	public float width = 5;
	public float height = 5;
	public bool forceStopSliding;
	
	/// <summary>
	/// Momentum multiplies velocity by 0.98 each frame and stops it below 1 after capping it at 20,
	/// so a capped fling lasts about 148 frames.
	/// </summary>
	private float scrollVelDampening = 0.98f;
	private float scrollVelThreshold = 1f;
	private float maxScrollVel = 20;
	private float scrollVel;
	/// <summary>
	/// Each dragged frame adds the new per-second mouse speed to four fifths of the previous value.
	/// </summary>
	private int SmoothingFrames = 5;
	private float linearDrag = 1f;
	/// <summary>
	/// Coasting subtracts velocity times linearDrag plus invLinearDrag divided by velocity, so the
	/// second term bleeds speed faster as the list slows.
	/// </summary>
	private float invLinearDrag = 10f;
	private float springForce = 200f;
	/// <summary>
	/// Two times the square root of the spring force is critical damping for a unit mass, about
	/// 28.3 here, so the spring settles without oscillating.
	/// </summary>
	private float springDampening = 2f * Mathf.Sqrt(200f);
	/// <summary>
	/// Once the remaining spring distance is under this, the list is placed exactly and velocity is
	/// zeroed.
	/// </summary>
	public float snappingThresh = 0.01f;
    /// <summary>
    /// Horizontal content must be wider than the window plus this before it scrolls at all.
    /// </summary>
    public float scrollPadding = 0;

	/// <summary>
	/// A release turns the page when the drag exceeds this fraction of the current page's
	/// half-width, so a half-width of 2 needs a drag beyond 0.8.
	/// </summary>
	private float pageSnapPct = 0.4f;
	private float pageTurnVelThreshold = 10f;
	/// <summary>
	/// pageDragOffset is how far the content sits from the current page's rest position while
	/// dragging; pageSnapOffset is the distance the spring still has to carry it.
	/// </summary>
	private float initialPageDragOffset;
	private float pageDragOffset;
	private float pageSnapOffset;
	private int pageIndex;

	public Vector2 pillOffset = Vector2.zero;
	public float pillSpacing;
	public string pillFilledPrefabName = string.Empty;
	public string pillEmptyPrefabName = string.Empty;
	private Transform pillFilledPrefab;
	private Transform pillEmptyPrefab;

	/// <summary>
	/// Holds one entry per page except the current one, and entries are null when no empty prefab
	/// is loaded, so the indices still line up.
	/// </summary>
	private List<MUIImage> emptyPills = new List<MUIImage>();
	private MUIImage filledPill;
	private bool dragging;
	/// <summary>
	/// lastMouseLoc feeds velocity, while initialMouseLoc is moved every frame and only supplies
	/// the per-frame drag delta.
	/// </summary>
	private Vector3 lastMouseLoc;
	private Vector3 initialMouseLoc;
    private Vector3 initialElementPosition;	
	private Vector3 initialListPosition;
	private bool autoscroll;
	
	public event System.Action<int> MUIListPageChanged;

	/// <summary>
	/// Collider width of the last horizontal element added, used as the step when an end element is
	/// wrapped around.
	/// </summary>
	private float buttonWidth;
	private GameObject listParent;
	/// <summary>
	/// Creates the list parent on first access, so reading it never returns null once
	/// CreateListParent has run.
	/// </summary>
	private MUIMultiBounds boundsObject {
		get {
			if(_boundsObject == null) {
				CreateListParent();
			}
			
			return _boundsObject;
		}
	}

	private bool isInitialized;
	/// <summary>
	/// Restores motion and paging state, called from Init and Clear. Spring constants are rebuilt
	/// from springy here.
	/// </summary>
	private void ResetDefaultValues() {
		scrollVel = 0;
		SmoothingFrames = 5;
		linearDrag = 1f;
		invLinearDrag = 10f;
		springForce = springy ? 200 : 0;
		springDampening = springy ? 2f * Mathf.Sqrt(springForce) : 0;
		snappingThresh = 0.01f;

		initialPageDragOffset = 0;
		pageDragOffset = 0;
		pageSnapOffset = 0;
		pageIndex = 0;
		pageSnapPct = 0.4f;
		pageTurnVelThreshold = 10f;
	}

	public override bool DoEvent( MUIEvent ev ) {
		switch(ev) {
		case MUIEvent.MouseDown:
			// A press during a momentum slide stops it at once.
			if(momentum && Mathf.Abs(scrollVel) > 0f) {
				scrollVel = 0f;
				forceStopSliding = true;
			}
			lastMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
			initialMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
			// A pending snap distance counts toward the new drag, so pageDragOffset keeps
			// measuring from the page's rest position rather than from where the list currently
			// is.
			initialPageDragOffset = -pageSnapOffset;
			// Later drag frames subtract this to get the distance moved since the press.
			initialElementPosition = listParent.transform.position;
			dragging = true;
			
			break;
		case MUIEvent.DragBegin:
			// Unlike MouseDown, this keeps the mouse anchors and only resets the page offset.
			initialPageDragOffset = -pageSnapOffset;
			dragging = true;
			
			break;
		case MUIEvent.MouseUp:
		case MUIEvent.DragEnd:
			// Paging is decided only for horizontal lists; vertical ones just stop dragging.
			if(scrollDirection == MUIListDirection.Horizontal) {
				Vector3 curExtents = boundsObject.GetExtentsForObject(pageIndex);
				float pageSnapDist = curExtents.x * pageSnapPct;

				// By default the spring undoes the drag and returns to the current page.
				pageSnapOffset = -pageDragOffset;
				// Positive offset means the content moved right, which reveals the previous page.
				if(pageDragOffset > 0) {
					if(pageDragOffset > pageSnapDist || scrollVel > pageTurnVelThreshold) {
						if(pageIndex > 0) {
							// Adds the distance between the two page centres to undoing the drag.
							// With a drag of 1 and half-widths of 2 and 2, the offset is 3, so the
							// list travels 3 more, 4 in total.
							pageSnapOffset = -pageDragOffset + curExtents.x + boundsObject.GetExtentsForObject(pageIndex - 1).x;
							--pageIndex;
							UpdatePagePills();

							if(MUIListPageChanged != null)
								MUIListPageChanged(pageIndex);
						}
					}
				} else if(pageDragOffset < 0) {
					if(pageDragOffset < -pageSnapDist || scrollVel < -pageTurnVelThreshold) {
						// Turning forward needs a following page; otherwise the list springs back.
						if(pageIndex < boundsObject.boundsObjects.Count - 1) {
							pageSnapOffset = -pageDragOffset - curExtents.x - boundsObject.GetExtentsForObject(pageIndex + 1).x;
							++pageIndex;
							UpdatePagePills();

							if(MUIListPageChanged != null)
								MUIListPageChanged(pageIndex);
						}
					}
				}

				// Without momentum the spring starts from rest; with it, the release speed is
				// kept.
				if(!momentum) {
					scrollVel = 0f;
				}
			}
			dragging = false;
			
			break;
		}
		
		return base.DoEvent(ev);
	}
	
	
	//----------------------------------------------------------------------------------------------------
	// public interface
	
	public int GetDynamicLength() {
		// Counts the elements added through AddListElement.
		return boundsObject.boundsObjects.Count;
	}
	
	/// <summary>
	/// Index range is not checked here; it follows the underlying list's own rules.
	/// </summary>
	public GameObject GetDynamicElement( int index ) {
		return boundsObject.boundsObjects[index];
	}
	
	public void AddListElement( GameObject newListElement ) {
		// The second argument is true only for vertical lists.
		boundsObject.AddBoundsObject(newListElement, scrollDirection == MUIListDirection.Vertical);
		if(scrollDirection == MUIListDirection.Horizontal && newListElement.collider != null) {
			buttonWidth = newListElement.collider.bounds.size.x;
		}
	}
	
	/// <summary>
	/// Before display, either centres content that fits in the window, or shifts it so the selected
	/// element leads and wraps end elements until both window edges are covered.
	/// </summary>
	public void PrepareList( GameObject selectedListElement ) {
		boundsObject.Update();
		
		float listBoundsMinX = boxCollider.center.x - boxCollider.extents.x;
		float listBoundsMaxX = boxCollider.center.x + boxCollider.extents.x;
		float listBoundsWidth = listBoundsMaxX - listBoundsMinX;
		
		// Needs at least two elements to measure spacing between centres.
		if(selectedListElement != null && boundsObject.boundsObjects.Count > 1) {
			int selectedIndex = boundsObject.boundsObjects.FindIndex( s => {return s == selectedListElement;});
			float buttonSpacing = boundsObject.boundsObjects[1].collider.bounds.center.x - boundsObject.boundsObjects[0].collider.bounds.center.x;
			float buttonPartialWidth = boundsObject.boundsObjects[0].collider.bounds.extents.x;
			
			// With spacing 2, a first half-width of 1 and selected index 3, the parent moves 7 to
			// the left.
			listParent.transform.position -= (Vector3.right * (buttonSpacing * selectedIndex + buttonPartialWidth));
			boundsObject.Update();
		}
		
		float boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
		float boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
		float boundingBoundsWidth = boundingBoundsMaxX - boundingBoundsMinX;
		
		// Content no wider than the window is centred on the collider instead of wrapped.
		if(boundingBoundsWidth <= listBoundsWidth) {
			listParent.transform.position += Vector3.right * (boxCollider.center.x - boundsObject.bounds.center.x);
		} else {
			// Wraps rightmost elements to the left until the left gap is closed, then leftmost
			// elements to the right until the right gap is closed.
			while(boundingBoundsMinX > listBoundsMinX) {
				MoveRightMostElement();
				boundsObject.Update();
				boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
			}
			while(boundingBoundsMaxX < listBoundsMaxX) {
				MoveLeftMostElement();
				boundsObject.Update();
				boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
			}
		}
	}
	
	/// <summary>
	/// Pill creation returns early until Init has run, so only an enable after Start builds pills.
	/// </summary>
	public virtual void OnEnable() {
		if(Application.isPlaying) {
			CreatePagePills();
			UpdatePagePills();
		}
	}

	public virtual void OnDisable() {
		if(Application.isPlaying) {
			DestroyPagePills();
		}
	}

	/// <summary>
	/// Jumps straight to a page without animation or raising MUIListPageChanged. The parent moves
	/// left of its reset position by the full widths of all earlier pages: half-widths 2 and 3 with
	/// index 2 give 10.
	/// </summary>
	public void SetPage(int idx) {
		idx = Mathf.Clamp(idx, 0, boundsObject.boundsObjects.Count - 1);
		
		if(idx != pageIndex) {
			pageIndex = idx;
			scrollVel = 0f;
			pageSnapOffset = 0f;

			float offset = 0;
			for(int i = 0; i < boundsObject.boundsObjectExtents.Count; ++i) {
				if(i == pageIndex)
					break;
				offset += boundsObject.boundsObjectExtents[i].x*2f;
			}
			listParent.transform.position = new Vector3(initialListPosition.x - offset, listParent.transform.position.y, listParent.transform.position.z);
			UpdatePagePills();
		}
	}

	/// <summary>
	/// Builds one empty pill per page minus one plus a single filled pill, all at the pill offset.
	/// It does nothing if a filled pill already exists.
	/// </summary>
	private void CreatePagePills() {
		if(!isInitialized || filledPill != null)
			return;

		if(scrollDirection == MUIListDirection.Horizontal && boundsObject.boundsObjects != null) {
			Vector3 pillPos = transform.position;
			pillPos.x += pillOffset.x;
			pillPos.y += pillOffset.y;

			for(int i = 0, iMax = boundsObject.boundsObjects.Count - 1; i < iMax; ++i) {
				MUIImage emptyPill = null;
				if(pillEmptyPrefab != null) {
					Transform emptyPillTransform = Pool.Instantiate(pillEmptyPrefab, pillPos, Quaternion.identity);
					emptyPillTransform.parent = transform;
					emptyPill = emptyPillTransform.GetComponent<MUIImage>();
				}
				emptyPills.Add(emptyPill);
			}

			if(pillFilledPrefab != null) {
				Transform filledPillTransform = Pool.Instantiate(pillFilledPrefab, pillPos, Quaternion.identity);
				filledPillTransform.parent = transform;
				filledPill = filledPillTransform.GetComponent<MUIImage>();
			}
		}
	}

	/// <summary>
	/// Lays the pills out in a row centred on this object's x. The filled pill takes the current
	/// page's slot, and empty pills fill the others in order.
	/// </summary>
	private void UpdatePagePills() {
		if(!isInitialized || filledPill == null)
			return;

		int numPills = boundsObject.boundsObjects.Count;
		float pillWidth = filledPill.width;
		float totalSpacing = (numPills - 1) * pillSpacing;
		if(totalSpacing < 0f)
			totalSpacing = 0f;
		float totalPillWidth = numPills * pillWidth + totalSpacing;
		// This local hides the field of the same name and is the step between pill centres. Three
		// pills 1 wide with spacing 0.5 give a total of 4 and a step of 1.5.
		float pillOffset = (totalPillWidth - pillWidth) / (numPills - 1);
		// Centre of the first pill: with a total of 4 centred at 0 and width 1, pills sit at -1.5,
		// 0 and 1.5.
		float pillLeft = transform.position.x - (totalPillWidth * 0.5f) + pillWidth * 0.5f;

		int emptyPillIndex = 0;
		for(int i = 0, iMax = boundsObject.boundsObjects.Count; i < iMax; ++i) {
			Vector3 pillPos;
			if(i == pageIndex) {
				pillPos = filledPill.transform.position;
				pillPos.x = pillLeft;
				filledPill.transform.position = pillPos;
			} else {
				pillPos = emptyPills[emptyPillIndex].transform.position;
				pillPos.x = pillLeft;
				emptyPills[emptyPillIndex].transform.position = pillPos;
				++emptyPillIndex;
			}
			pillLeft += pillOffset;
		}
	}

	/// <summary>
	/// Returns pills to the pool with the prefab each came from, then empties the list so
	/// CreatePagePills can rebuild it.
	/// </summary>
	private void DestroyPagePills() {
		if(filledPill != null) {
			Pool.Destroy(filledPill.gameObject, pillFilledPrefab);
			filledPill = null;
		}
		for(int i = 0, iMax = emptyPills.Count; i < iMax; ++i) {
			if(emptyPills[i] != null) {
				Pool.Destroy(emptyPills[i].gameObject, pillEmptyPrefab);
			}
		}
		emptyPills.Clear();
	}
	
	public override void Start() {
		base.Start();
		Init();
	}
	
	/// <summary>
	/// Runs once per instance. A later call returns at once, so Clear is the way to reset state.
	/// </summary>
	private void Init() {
		if(isInitialized)
			return;
		
		ResetDefaultValues();
		
		isInitialized = true;
		if(boxCollider == null) {
			boxCollider = GetComponent(typeof(BoxCollider)) as BoxCollider;
			if(boxCollider == null) {
				gameObject.AddComponent(typeof(BoxCollider));
				boxCollider = GetComponent(typeof(BoxCollider)) as BoxCollider;
			}
		}

		boxCollider.hideFlags = HideFlags.HideInInspector;
		UpdateColliderSize();
		// Marks the list as draggable so it receives drag events.
		inputFlags = MUIInputFlags.Draggable;
		
		// In edit mode the list parent is instead created lazily through the boundsObject
		// property.
		if(Application.isPlaying) {
			CreateListParent();
		}

		// Prefabs are looked up only when a name is set, and pill creation skips them while they
		// are null.
		if(!string.IsNullOrEmpty(pillEmptyPrefabName)) {
			this.pillEmptyPrefab = AssetManager.instance.GetAsset<Transform>(pillEmptyPrefabName);
		}

		if(!string.IsNullOrEmpty(pillFilledPrefabName)) {
			this.pillFilledPrefab = AssetManager.instance.GetAsset<Transform>(pillFilledPrefabName);
		}
	}
	
	/// <summary>
	/// Creates the child object that holds every list element and carries the multi-bounds
	/// component, placed by ResetListParent.
	/// </summary>
	private void CreateListParent() {
		if(_boundsObject == null) {
			listParent = new GameObject();
			listParent.transform.parent = this.transform;
			listParent.name = "ListParent";
			ResetListParent();
			_boundsObject = listParent.AddComponent(typeof(MUIMultiBounds)) as MUIMultiBounds;
		}
	}
	
	/// <summary>
	/// Anchors the parent at the top centre of the collider for vertical lists and the left centre
	/// otherwise, a quarter unit further along z. It records that spot as the origin used by
	/// SetPage and drag offsets.
	/// </summary>
	private void ResetListParent() {
		listParent.transform.localScale = Vector3.one;
		if(scrollDirection == MUIListDirection.Vertical) {
			listParent.transform.position = collider.bounds.center + new Vector3(0f, collider.bounds.extents.y, 0f);
		} else {
			listParent.transform.position = collider.bounds.center - (new Vector3(collider.bounds.extents.x, 0f, 0f));
		}
		listParent.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y, transform.position.z + 0.25f);
		listParent.transform.localRotation = Quaternion.identity;
		this.initialListPosition = listParent.transform.position;
		this.initialElementPosition = listParent.transform.position;
	}
	
	/// <summary>
	/// Puts the parent back at its anchor, empties the bounds list and resets motion and paging
	/// state.
	/// </summary>
	public void Clear() {
		if(listParent == null) {
			CreateListParent();
		} else {
			ResetListParent();
		}
		_boundsObject.clear();
		ResetDefaultValues();
	}
	
	public void UpdateColliderSize() {
		if(boxCollider != null) {
			boxCollider.size = new Vector3(width, height, 0);
		}
	}
	
	/// <summary>
	/// Scrolling runs only in play mode, so the list stays still in the editor.
	/// </summary>
	public void Update() {
		if(Application.isPlaying) {
			if(scrollDirection == MUIListDirection.Vertical) {
				UpdateVerticalScrolling();
			} else {
				UpdateHorizontalScrolling();
			}
		}
	}
	
	private void UpdateHorizontalScrolling() {
		float boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
		float boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
		
		float listBoundsMaxX = collider.bounds.center.x + collider.bounds.extents.x;
		float listBoundsMinX = collider.bounds.center.x - collider.bounds.extents.x;
		
		float boundingBoundsWidth = boundingBoundsMaxX - boundingBoundsMinX;
		float listBoundsWidth = listBoundsMaxX - listBoundsMinX;
		
		if(boundingBoundsWidth > listBoundsWidth + scrollPadding) {
			// Spring and coasting write the new x relative to where the list started this frame.
			float initialPosition = listParent.transform.position.x;
			
			if(dragging) {
				Vector3 curMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
				
				// Moves the content by the mouse's motion since the previous frame, not since the
				// press.
				float dx = curMouseLoc.x - initialMouseLoc.x;
					
				listParent.transform.position += Vector3.right * dx;
				initialMouseLoc = curMouseLoc;
				
				boundsObject.Update();
				boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
				boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;

				// Rubber banding: Mathf.Lerp clamps its blend to 1, so a gap of 4 or more shrinks
				// to its square root, turning a gap of 4 into 2.
				if(boundingBoundsMaxX < listBoundsMaxX) {
					float d = listBoundsMaxX - boundingBoundsMaxX;
					float newEdge = listBoundsMaxX - Mathf.Lerp(d, Mathf.Sqrt(d), d);
					listParent.transform.position = new Vector3(listParent.transform.position.x + (newEdge - boundingBoundsMaxX), listParent.transform.position.y, listParent.transform.position.z);

					if(looping) {
						// Wraps leftmost elements to the right while the right edge is within a
						// quarter element of the window's edge.
						while(boundingBoundsMaxX - listBoundsMaxX <= buttonWidth / 4f) {
							MoveLeftMostElement();
							boundsObject.Update();

							boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
							boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
						}
					}
				} else if(boundingBoundsMinX > listBoundsMinX) {
					float d = boundingBoundsMinX - listBoundsMinX;
					float newEdge = listBoundsMinX + Mathf.Lerp(d, Mathf.Sqrt(d), d);
					listParent.transform.position = new Vector3(listParent.transform.position.x + (newEdge - boundingBoundsMinX), listParent.transform.position.y, listParent.transform.position.z);
					
					if(looping) {
						while(boundingBoundsMinX - listBoundsMinX >= -buttonWidth / 4f) {
							MoveRightMostElement();
							boundsObject.Update();

							boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
							boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
						}
					}
				}

				if(scrollDirection == MUIListDirection.Horizontal) {
					pageDragOffset = initialPageDragOffset + listParent.transform.position.x - initialElementPosition.x;
				}
				
				// Releasing a drag hands this smoothed speed to momentum or the spring.
				scrollVel = ((curMouseLoc.x - lastMouseLoc.x) / Time.deltaTime) + scrollVel * (SmoothingFrames - 1) / SmoothingFrames;
				lastMouseLoc = curMouseLoc;
			
			} else if(momentum) {
				float scrollVelAbs = Mathf.Abs(scrollVel);
				float sign = Mathf.Sign(scrollVel);
				
				if(scrollVelAbs > 0f) {
					// Clamps speed to maxScrollVel while keeping its direction.
					scrollVel = Mathf.Min(maxScrollVel, scrollVelAbs);
					scrollVel *= sign;
				
					scrollVel *= scrollVelDampening;
					if(Mathf.Abs(scrollVel) < scrollVelThreshold) {
						scrollVel = 0;
						forceStopSliding = false;
					}
					
					listParent.transform.position += Vector3.right * scrollVel * Time.deltaTime;
					
					boundsObject.Update();
					boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
					boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
					
					// Wraps at most one element per frame, on the side the list is travelling
					// towards.
					if(boundingBoundsMaxX - listBoundsMaxX <= buttonWidth / 4f && scrollVel < 0f) {
						MoveLeftMostElement();
					} else if(boundingBoundsMinX - listBoundsMinX >= -buttonWidth / 4f && scrollVel > 0f) {
						MoveRightMostElement();
					}
				}
			} else if(autoscroll) {
				// Moves against the sign of scrollVel, so a positive ForceDrag speed moves content
				// left.
				listParent.transform.position -= Vector3.right * scrollVel * Time.deltaTime;
				boundsObject.Update();
				boundingBoundsMaxX = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
				boundingBoundsMinX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
				
				if(boundingBoundsMaxX - listBoundsMaxX <= buttonWidth / 4f && scrollVel > 0f) {
					MoveLeftMostElement();
				} else if(boundingBoundsMinX - listBoundsMinX >= -buttonWidth / 4f && scrollVel < 0f) {
					MoveRightMostElement();
				}
			} else {
				if(Mathf.Abs(scrollVel) > 0f) {
					if(scrollVel > 0) {
						// Drag is clamped at zero so it cannot reverse the direction of travel.
						scrollVel = scrollVel - scrollVel * linearDrag * Time.deltaTime - (1f / scrollVel) * Time.deltaTime * invLinearDrag;
						scrollVel = Mathf.Max(0f, scrollVel);
					} else {
						scrollVel = scrollVel - scrollVel * linearDrag * Time.deltaTime - (1f / scrollVel) * Time.deltaTime * invLinearDrag;
						scrollVel = Mathf.Min(0f, scrollVel);
					}
				}
				bool skipSpring = false;
				if(scrollDirection == MUIListDirection.Horizontal) {
					// Horizontal lists spring toward pageSnapOffset, which is zero at rest.
					scrollVel += springForce * pageSnapOffset * Time.deltaTime - scrollVel * springDampening * Time.deltaTime;
					pageSnapOffset -= scrollVel * Time.deltaTime;
					if(Mathf.Abs(pageSnapOffset) < snappingThresh) {
						pageSnapOffset = 0f;
						// pageSnapOffset is zero here, so the list stays at this frame's starting
						// x.
						listParent.transform.position = new Vector3(initialPosition + pageSnapOffset, listParent.transform.position.y, listParent.transform.position.z);
						skipSpring = true;
						scrollVel = 0;
					}
				} else {
					if(boundingBoundsMaxX < listBoundsMaxX) {
						scrollVel += springForce * (listBoundsMaxX - boundingBoundsMaxX) * Time.deltaTime - scrollVel * springDampening * Time.deltaTime;
						if(scrollVel > 0 && listBoundsMaxX - boundingBoundsMaxX < snappingThresh) {
							listParent.transform.position = new Vector3(initialPosition + listBoundsMaxX - boundingBoundsMaxX, listParent.transform.position.y, listParent.transform.position.z);
							skipSpring = true;
							scrollVel = 0;
						}
					} else if(boundingBoundsMinX > listBoundsMinX) {
						scrollVel += springForce * (listBoundsMinX - boundingBoundsMinX) * Time.deltaTime - scrollVel * springDampening * Time.deltaTime;
						if(scrollVel < 0 && boundingBoundsMinX - listBoundsMinX < snappingThresh) {
							listParent.transform.position = new Vector3(initialPosition + listBoundsMinX - boundingBoundsMinX, listParent.transform.position.y, listParent.transform.position.z);
							skipSpring = true;
							scrollVel = 0;
						}
					}
				}
				if(!skipSpring) {
					listParent.transform.position = new Vector3(initialPosition + scrollVel * Time.deltaTime, listParent.transform.position.y, listParent.transform.position.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Same as the horizontal path, minus paging, looping, momentum and autoscroll: drag with
	/// rubber banding, then drag and spring back to the edges.
	/// </summary>
	private void UpdateVerticalScrolling() {
		float boundingBoundsMaxY = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
		float boundingBoundsMinY = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
		
		float listBoundsMaxY = collider.bounds.center.y + collider.bounds.extents.y;
		float listBoundsMinY = collider.bounds.center.y - collider.bounds.extents.y;
		
		float boundingBoundsHeight = boundingBoundsMaxY - boundingBoundsMinY;
		float listBoundsHeight = listBoundsMaxY - listBoundsMinY;
		
		if(boundingBoundsHeight > listBoundsHeight) {
			float initialPosition = listParent.transform.position.y;
			
			if(dragging) {
				Vector3 curMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
				
				float dy = curMouseLoc.y - initialMouseLoc.y;
				
				listParent.transform.position += Vector3.up * dy;
				initialMouseLoc = curMouseLoc;
				
				boundsObject.Update();
				boundingBoundsMaxY = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
				boundingBoundsMinY = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
				
				if(boundingBoundsMaxY < listBoundsMaxY) {
					float d = listBoundsMaxY - boundingBoundsMaxY;
					float newEdge = listBoundsMaxY - Mathf.Lerp(d, Mathf.Sqrt(d), d);// rubber banding
					listParent.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y + (newEdge - boundingBoundsMaxY), listParent.transform.position.z);
				} 
				else if(boundingBoundsMinY > listBoundsMinY) {
					float d = boundingBoundsMinY - listBoundsMinY;
					float newEdge = listBoundsMinY + Mathf.Lerp(d, Mathf.Sqrt(d), d);

					listParent.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y + (newEdge - boundingBoundsMinY), listParent.transform.position.z);
				}
				
				// Same smoothing as the horizontal drag, applied to y.
				scrollVel = ((curMouseLoc.y - lastMouseLoc.y) / Time.deltaTime) + scrollVel * (SmoothingFrames - 1) / SmoothingFrames;
				lastMouseLoc = curMouseLoc;
				
			} else {
				if(Mathf.Abs(scrollVel) > 0f) {
					if(scrollVel > 0) {
						scrollVel = scrollVel - scrollVel * linearDrag * Time.deltaTime - (1f / scrollVel) * Time.deltaTime * invLinearDrag;
						scrollVel = Mathf.Max(0f, scrollVel);
					} else {
						scrollVel = scrollVel - scrollVel * linearDrag * Time.deltaTime - (1f / scrollVel) * Time.deltaTime * invLinearDrag;
						scrollVel = Mathf.Min(0f, scrollVel);
					}
				}
				bool skipSpring = false;
				if(boundingBoundsMaxY < listBoundsMaxY) {
					// The spring pulls toward the uncovered edge, snapping when it is within
					// snappingThresh and moving back toward it.
					scrollVel += springForce * (listBoundsMaxY - boundingBoundsMaxY) * Time.deltaTime - scrollVel * springDampening * Time.deltaTime;
					if(scrollVel > 0 && listBoundsMaxY - boundingBoundsMaxY < snappingThresh) {
						listParent.transform.position = new Vector3(listParent.transform.position.x, initialPosition + listBoundsMaxY - boundingBoundsMaxY, listParent.transform.position.z);
						skipSpring = true;
						scrollVel = 0;
					}
				} else if(boundingBoundsMinY > listBoundsMinY) {
					scrollVel += springForce * (listBoundsMinY - boundingBoundsMinY) * Time.deltaTime - scrollVel * springDampening * Time.deltaTime;
					if(scrollVel < 0 && boundingBoundsMinY - listBoundsMinY < snappingThresh) {
						listParent.transform.position = new Vector3(listParent.transform.position.x, initialPosition + listBoundsMinY - boundingBoundsMinY, listParent.transform.position.z);
						skipSpring = true;
						scrollVel = 0;
					}
				}
				if(!skipSpring) {
					listParent.transform.position = new Vector3(listParent.transform.position.x, initialPosition + scrollVel * Time.deltaTime, listParent.transform.position.z);
				}
			}
		}
	}

	void OnDrawGizmos() {
	}
	
	/// <summary>
	/// Autoscroll runs only on horizontal lists while not dragging and with momentum off.
	/// </summary>
	public void ForceDrag(float speed) {
		autoscroll = true;
		scrollVel = speed;
	}
	
	/// <summary>
	/// scrollVel is left as it was, so the coasting and spring branch then decays it.
	/// </summary>
	public void StopForceDrag() {
		autoscroll = false;
	}
	
	/// <summary>
	/// Moves the child with the smallest x to one buttonWidth past the largest, then shifts the
	/// stored bounds centre by the same amount instead of recomputing it. Expects at least one
	/// child.
	/// </summary>
	private void MoveLeftMostElement() {		
		Transform leftMostTrans = null;
		float minX = Mathf.Infinity;
		float maxX = Mathf.NegativeInfinity;
		foreach(Transform t in listParent.transform) {
			if(t.position.x < minX) {
				leftMostTrans = t;
				minX = t.position.x;
			}
			if(t.position.x > maxX) {
				maxX = t.position.x;
			}
		}
		Vector3 newPos = leftMostTrans.position;
		newPos.x = maxX + this.buttonWidth;
		leftMostTrans.position = newPos;
		
		Vector3 c = boundsObject.bounds.center;
		c.x += buttonWidth;
		boundsObject.bounds.center = c;
	}
	
	/// <summary>
	/// Mirror of MoveLeftMostElement: the largest-x child goes one buttonWidth before the smallest.
	/// </summary>
	private void MoveRightMostElement() {
		Transform rightMostTrans = null;
		float maxX = Mathf.NegativeInfinity;
		float minX = Mathf.Infinity;
		foreach(Transform t in listParent.transform) {
			if(t.position.x < minX) {
				minX = t.position.x;
			}
			if(t.position.x > maxX) {
				rightMostTrans = t;
				maxX = t.position.x;
			}
		}
		Vector3 newPos = rightMostTrans.position;
		newPos.x = minX - this.buttonWidth;
		rightMostTrans.position = newPos;
		
		Vector3 c = boundsObject.bounds.center;
		c.x -= buttonWidth;
		boundsObject.bounds.center = c;
	}

}
