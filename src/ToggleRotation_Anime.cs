/*
 * Steps a target object through a configured list of rotations, one entry per Change_Rotation
 * call. After the last entry it goes back to the first. The index before the step is kept, so each
 * tween runs from the old entry to the new one. The target's collider is turned off for the
 * tween's duration, so the object takes no hits while it turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToggleRotation_Anime : MonoBehaviour
{
    public int pre_roll_state;
    public int roll_state { get; set; }
    public GameObject target_object;
    [SerializeField]
    private Vector3[] change_rotation;
    public void Change_Rotation()
    {
        pre_roll_state = roll_state;
        // With three entries, roll_state goes 0, 1, 2, 0. The list must have at least one entry.
        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
            StartCoroutine(Rotate_Animation_zero());
        }
        else
        {
            roll_state++;
            StartCoroutine(Rotate_Animation());
        }
    }

    IEnumerator Rotate_Animation()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _tween.from = change_rotation[pre_roll_state];
        _tween.to = change_rotation[roll_state];
        _tween.ResetToBeginning();
        _collider.enabled = false;
        _tween.PlayForward();

        // The collider comes back after the configured duration, not when the tween reports that
        // it has finished.
        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;

    }

    IEnumerator Rotate_Animation_zero()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        // Starts from the last entry as configured, not from the normalised current angles, so the
        // wrap-around turn takes the same path back as the steps took.
        _tween.from = change_rotation[pre_roll_state];
        _tween.to = change_rotation[0];
        _tween.ResetToBeginning();
        _collider.enabled = false;
        _tween.PlayForward();

        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;
    }
}
