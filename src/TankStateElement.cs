/*
 * One tank entry in a selectable list. SetParam fills the bar, SP text, name, photo and LP marks
 * from the tank record and its work status. The element forwards selection and toggle-on events to
 * callbacks its owner sets. isEnable switches the background button and shows a dark overlay while
 * it is disabled. SetCollider and AddCenterOnChild adjust input on the hit object and the
 * background.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class TankStateElement : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.GameObject hitObject;

    [SerializeField]
    private UIToggle background;

    [SerializeField]
    private UISlider bar;

    [SerializeField]
    private UILabel spValue;

    [SerializeField]
    private UISprite wrecked;

    [SerializeField]
    private UISprite noLp;

    [SerializeField]
    private UILabel name;

    [SerializeField]
    private UITexture icon;

    [SerializeField]
    private UISprite getOnMark;

    [SerializeField]
    private UISprite blackPlane;

    /// <summary>
    /// LP sprites, filled in array order, one per point.
    /// </summary>
    [SerializeField]
    private UISprite[] lp;

    private System.Action<TankStateElement> selectedCallback;
    private System.Action<TankStateElement> toggleTrueCallback;

    public int backgroundGroup { get { return background.group; } }
    /// <summary>
    /// Disabling the button shows blackPlane as an overlay; enabling hides it.
    /// </summary>
    public bool isEnable { get { return background.GetComponent<UIButton>().isEnabled; } set { UIButton b = background.GetComponent<UIButton>(); b.isEnabled = value; blackPlane.enabled = !value; } }
    public UIToggle toggle { get { return background; } }

    public NR_parts_user_tank tank { get; private set; }
    public IEnumerable<NR_parts_user_tank_parts> parts { get; private set; }

    private void Awake()
    {
        // Awake leaves the element enabled with the overlay hidden.
        blackPlane.enabled = false;
        isEnable = true;
    }

    public void SetParam(NR_parts_user_tank tank, IEnumerable<NR_parts_user_tank_parts> parts, bool show_lp = false)
    {
        this.tank = tank;
        this.parts = parts;

        // data supplies the LP count; info supplies the maximum SP shown.
        var data = TankDataUtil.Instance.GetWorkStatus(tank.user_tank_id);
        var info = MLMaxHpSp._createTankData(tank.user_tank_id);
        int maxHp = info.current_max_sp;

        // The bar is only ever empty or full. State 0 gives an empty bar and "0 / max"; any other
        // state gives a full one. Example: maxHp 120, state 0 shows "0 / 120".
        if (tank.state == 0)
        {
            bar.value = 0f;
            spValue.text = "0 / " + maxHp;
        }
        else
        {
            bar.value = 1f;
            spValue.text = maxHp + " / " + maxHp;
        }

        // noLp marks zero LP. It also decides the wrecked mark and how LP sprites show below.
        noLp.enabled = data.lp == 0;
        name.text = tank.name;

        getOnMark.enabled = false;

        TankModelData TankModelData = null;
        // The photo is looked up with the tank id as a string key. The icon is hidden when there
        // is no entry or no photo.
        if (TankAssemblerAPI.TankDatas.tanks.ContainsKey(tank.user_tank_id.ToString()))
        {
            TankModelData = TankAssemblerAPI.TankDatas.tanks[tank.user_tank_id.ToString()];
        }
        if (TankModelData != null && TankModelData.photo != null)
        {
            icon.mainTexture = TankModelData.photo;
            icon.enabled = true;
        }
        else
        {
            icon.enabled = false;
        }

        if (show_lp)
        {
            // With LP shown but zero, every non-null LP sprite is hidden.
            if (noLp.enabled)
            {
                lp.NotNull().Do(e => e.enabled = false);
            }
            else
            {
                // Example: lp 2 with three sprites gives "LP01", "LP01", "LP00".
                int count = data.lp;
                lp.Do(
                    (e)
                        =>
                    {
                        e.spriteName = count > 0 ? "LP01" : "LP00";
                        count--;
                    });
            }
            // The wrecked mark is hidden whenever LP is shown.
            wrecked.enabled = false;
        }
        else
        {
            // Otherwise the wrecked mark shows only for state 0 with LP above zero, and the LP
            // sprites are hidden.
            wrecked.enabled = !noLp.enabled && tank.state == 0;

            lp.Do((tmp) => tmp.enabled = false);
        }
    }

    public void SetCollider(bool enabled)
    {
        // Needs a Collider2D on both the hit object and the background.
        hitObject.GetComponent<Collider2D>().enabled = enabled;
        background.GetComponent<Collider2D>().enabled = enabled;
    }

    public void SetCallback(System.Action<TankStateElement> selectedCallback)
    {
        this.selectedCallback = selectedCallback;
    }

    public void SetCallbackToggle(System.Action<TankStateElement> toggleTrueCallback)
    {
        this.toggleTrueCallback = toggleTrueCallback;
    }

    public void Selected()
    {
        if (selectedCallback != null)
            selectedCallback(this);
    }

    private void ToggleValueChanged()
    {
        // Acts only when the toggle turned on, reading its state from UIToggle.current.
        if (UIToggle.current.value && toggleTrueCallback != null)
        {
            toggleTrueCallback(this);
        }
    }

    public void AddCenterOnChild()
    {
        if (background != null)
        {
            // AddMissingComponent adds UICenterOnClick only if absent, so repeat calls add
            // nothing.
            NGUITools.AddMissingComponent<UICenterOnClick>(background.gameObject);
        }
        if (hitObject != null)
        {
            NGUITools.AddMissingComponent<UICenterOnClick>(hitObject);
        }
    }
}
