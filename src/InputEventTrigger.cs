/*
 * Under the GameManager object. A tap on the room background (BaseGameManager.OnBackGround) shows the tap
 * effect object where the finger is, for a moment.
 */
using UnityEngine;

public class InputEventTrigger : MonoBehaviour
{
    [SerializeField] private GameObject effect;
    [SerializeField] private float effecttime = 0.5f;

    public void TapEffect()
    {
        effect.transform.position = Input.mousePosition;
        effect.SetActive(true);
        CancelInvoke("EffectEnd");
        Invoke("EffectEnd", effecttime);
    }

    private void EffectEnd()
    {
        effect.SetActive(false);
    }
}
