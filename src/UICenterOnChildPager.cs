/*
 * Adds next and previous buttons to a UICenterOnChild grid. Next and Prev find the grid child that
 * is, or contains, the currently centered object, then center on the sibling after or before it.
 * RefleshButton is hooked to onCenter and enables each button only while such a sibling exists.
 * Reset centers on the first grid child.
 */
using UnityEngine;
using UniLinq;

[RequireComponent(typeof(UICenterOnChild))]
[RequireComponent(typeof(UIGrid))]
public class UICenterOnChildPager : MonoBehaviour
{
    [System.NonSerialized]
    public UICenterOnChild centerOnChild;
    UIGrid grid;

    public UIButton next;
    public UIButton prev;

    void Awake()
    {
        centerOnChild = gameObject.GetComponent<UICenterOnChild>();
        grid = gameObject.GetComponent<UIGrid>();

        next.onClick.Add(new NGUIEventDelegate.Callback(this.Next));
        prev.onClick.Add(new NGUIEventDelegate.Callback(this.Prev));

        // Assigns onCenter, replacing any handler set earlier.
        centerOnChild.onCenter = this.RefleshButton;
    }

    public void Reset()
    {
        var target = this.grid.GetChildList().FirstOrDefault();
        if (target != null)
        {
            centerOnChild.CenterOn(target.transform);
        }
    }

    public void Next()
    {
        var centeredObject = centerOnChild.centeredObject;

        // Example: for children A, B, C with B centered, SkipWhile leaves B, C and Skip(1) picks
        // C. If no child matches, SkipWhile skips everything, the result is null and nothing
        // moves.
        var target = this.grid.GetChildList()
            .SkipWhile(e => !e.gameObject.ChildrenAllAndSelf().Any(f => f == centeredObject))
            .Skip(1)
            .FirstOrDefault();

        if (target != null)
        {
            centerOnChild.CenterOn(target.transform);
        }
    }

    public void Prev()
    {
        var centeredObject = centerOnChild.centeredObject;

        // TakeWhile keeps the children before the match, and the last of those is the predecessor.
        // With A centered the result is empty and nothing moves. If no child matches, every child
        // is taken and the last child is chosen.
        var target = this.grid.GetChildList()
           .TakeWhile(e => !e.gameObject.ChildrenAllAndSelf().Any(f => f == centeredObject))
           .LastOrDefault();

        if (target != null)
        {
            centerOnChild.CenterOn(target.transform);
        }
    }
    public void RefleshButton(GameObject centeredObject)
    {
        var next = this.grid.GetChildList()
           .SkipWhile(e => !e.gameObject.ChildrenAllAndSelf().Any(f => f == centeredObject))
           .Skip(1)
           .FirstOrDefault();

        var prev = this.grid.GetChildList()
           .TakeWhile(e => !e.gameObject.ChildrenAllAndSelf().Any(f => f == centeredObject))
           .LastOrDefault();

        // A button is disabled when its neighbour lookup finds nothing, for example prev when the
        // first child is centered.
        this.next.isEnabled = next != null;
        this.prev.isEnabled = prev != null;
    }
}
