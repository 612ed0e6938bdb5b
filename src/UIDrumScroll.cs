/*
 * Moves the "on" state of a set of UIToggles to the toggle nearest the center transform, measured
 * along the scroll view's movement axis. RefleshChildren collects the toggles from all descendants
 * of container; it runs in Start or from the context menu. Update then compares the nearest toggle
 * with the one currently on each frame. Inactive toggles are skipped unless
 * checkInactiveGameObject is set.
 */
using System;
using System.Collections.Generic;

using UniLinq;

using UnityEngine;

public class UIDrumScroll :MonoBehaviour
{
    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private GameObject container;

    [SerializeField]
    private Transform center;

    [SerializeField]
    private bool checkInactiveGameObject;

    List<UIToggle> toggleList = new List<UIToggle>();

    IEnumerable< UIToggle> togglesItr 
    {
        get 
        {
            // With checkInactiveGameObject set, inactive toggles are included as well; when
            // unset only active toggles are included.
            return toggleList.Where(e => checkInactiveGameObject || e.gameObject.activeInHierarchy);
        }
    }
    void Start()
    {
        this.RefleshChildren();
    }

    void Update()
    {
        var center = GetCenterButton();

        if (center != null)
        {
            // Only the first toggle with value true counts as current. Values are written only
            // when the nearest toggle differs from it, so an unchanged selection is left alone.
            var preCenter = togglesItr.FirstOrDefault(e => e.value);
            if (preCenter == null)
            {
                center.value = true;
            }
            else
            {
                if (center != preCenter)
                {
                    preCenter.value = false;
                    center.value = true;
                }
            }

        }
    }

    /// <summary>
    /// The gap is the x distance for Horizontal, the y distance for Vertical, and the sum of both
    /// for Unrestricted; any other movement returns null. On ties Aggregate keeps the later toggle.
    /// Example: gaps 5, 3, 3 pick the third.
    /// </summary>
    public UIToggle GetCenterButton()
    {
        // Aggregate throws on an empty sequence, so the empty case returns null first.
        if (!togglesItr.Any())
        {
            return null;
        }
        switch (scrollView.movement)
        {
            case UIScrollView.Movement.Horizontal:
                return this.togglesItr.Select(e => new { toggle = e, gap = Math.Abs(center.position.x - e.transform.position.x) })
                    .Aggregate((a, b) => a.gap < b.gap ? a : b)
                    .toggle;
            case UIScrollView.Movement.Vertical:
                return this.togglesItr.Select(e => new { toggle = e, gap = Math.Abs(center.position.y - e.transform.position.y) })
                    .Aggregate((a, b) => a.gap < b.gap ? a : b)
                    .toggle;
            case UIScrollView.Movement.Unrestricted:
                return this.togglesItr.Select(e => new { toggle = e, gap = Math.Abs(center.position.x - e.transform.position.x) + Math.Abs(center.position.y - e.transform.position.y) })
                    .Aggregate((a, b) => a.gap < b.gap ? a : b)
                    .toggle;
            default:
                return null;
        }
    }

    [ContextMenu("Execute")]
    public void RefleshChildren()
    {
        this.toggleList.Clear();
        // GetComponent gives null for children without a UIToggle; the results pass through
        // NotNullForUnity before being added.
        this.toggleList.AddRange(container.ChildrenAll().Select(e=>e.GetComponent<UIToggle>()).NotNullForUnity());

        // Turns off instantTween on every collected toggle.
        this.toggleList.Do(e => e.instantTween = false);
    }
}
