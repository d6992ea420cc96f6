/*
 * Stage controller built on GameManager. Start waits for the base setup, then turns on the move
 * tool. The click and location hooks pass the event to the base class first; their name-based and
 * screen-number switches have no actions yet. GetTest hides the dummy object, collects the item,
 * swaps the upscreen to show it and shows a common message. UseTest spends that item only if it is
 * held.
 */
using System.Linq;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Manager00 : GameManager
{
    public GameObject dummy;
    protected override IEnumerator Start()
    {
        // Yielding on the base coroutine means ui is touched only after the base Start has
        // finished.
        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
    }

    protected override void StageUpdate() { }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string click_3d = string.Empty;
        string click_2d = string.Empty;
        // Each hit object is matched by its GameObject name; a null argument means nothing was hit
        // on that layer.
        if(obj3d != null)
        {
            click_3d = obj3d.name;
            switch (click_3d)
            {
                case "": break;
            }
        }

        if(obj2d != null)
        {
            click_2d = obj2d.name;
            switch (click_2d)
            {

            }
        }

    }
    public override void TapBtnAction()
    {
        base.TapBtnAction();
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        switch (screen_num)
        {
            case 0: break;
            case 1: break;
        }
    }

    public void GetTest()
    {
        dummy.SetActive(false);
        // The same id string is used by ItemGet, UpscreenShow and later ItemUse, so they must
        // match.
        ItemGet("item_dummy_01", true);
        UpscreenClose();
        UpscreenShow("item_dummy_01", "upscreen");
        TextShow("Common", 4);
    }

    public void UseTest()
    {
        // Without the item, message 0 from the Common group is shown instead.
        if (item.item_state.Contains("item_dummy_01"))
        {
            ItemUse("item_dummy_01");
            UpscreenShow("item_dummy_01", "upscreen");
            TextShow("Common", 6);
        }
        else
        {
            TextShow("Common", 0);
        }
    }

    public void InputAction()
    {

    }

    public void InputClear()
    {

    }

    public void InputFaild()
    {

    }
}
