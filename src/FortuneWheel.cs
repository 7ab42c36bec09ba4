/*
 * Spins the wheel's transform with a random starting speed that drag wears down each frame, and
 * plays a tick as each 45° sector is crossed. When the wheel stops, it maps the final Z angle to a
 * sector index, glows that item and raises OnEndedSpin with the index. InitializeWheel must run
 * first to fill the renderers and reset curTickIndex. SpinWheel then starts SpinRoutine, which
 * hands off to GetResults once the speed reaches zero. CheckTicks and GetResults both read sectors
 * from itemRanges, so sector i has to line up with itemRenderers[i].
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheel : MonoBehaviour
{
    [HeaderAttribute ("Physics Settings")]
    [SerializeField]
    private float minSpinForce = 10f;
    [SerializeField]
    private float maxSpinForce = 100f;
    /// <summary>
    /// maxDrag is the starting deceleration; it falls by dragLossRate per second down to minDrag,
    /// so the wheel slows hardest at the start.
    /// </summary>
    [SerializeField]
    private float maxDrag = 100f;
    [SerializeField]
    private float minDrag = 1f;
    [SerializeField]
    private float dragLossRate = 10f;

    [HeaderAttribute ("References")]
    public List<FortuneWheelItemRenderer> itemRenderers;

    [HeaderAttribute ("Effects")]
    public Animator hostAnim;
    public Image bg;
    public Transform frame;

    private Coroutine spinRoutine;

    public event Action<int> OnEndedSpin;

    /// <summary>
    /// (8000 - 1) % 8 = 7, so the first sector CheckTicks waits for is 7; each tick lowers this,
    /// stepping the expected sector 7, 6, ... 0 and back to 7.
    /// </summary>
    private int curTickIndex = 8000;

    /// <summary>
    /// Eight 45° sectors given as [start, end) Z angles in degrees; sector 0 spans 337.5 to 22.5
    /// and wraps through 0°, so it is tested with OR instead of AND.
    /// </summary>
    private readonly float[,] itemRanges = {
        { 337.5f, 22.5f },
        { 22.5f, 67.5f },
        { 67.5f, 112.5f },
        { 112.5f, 157.5f },
        { 157.5f, 202.5f },
        { 202.5f, 247.5f },
        { 247.5f, 292.5f },
        { 292.5f, 337.5f }
    };

    public void InitializeWheel(RewardPacket packet) {
        hostAnim.Play("Idle");
        curTickIndex = 8000;
        frame.rotation = Quaternion.identity;

        for(int i = 0; i < itemRenderers.Count; i ++) {
            // Reward i goes to renderer i, so packet.rewards needs at least itemRenderers.Count
            // entries.
            itemRenderers[i].InitializeItem(packet.rewards[i]);
        }
    }

    public void SpinWheel() {
        spinRoutine = StartCoroutine(SpinRoutine());
    }

    private IEnumerator SpinRoutine() {
        hostAnim.Play("HostSpinning");
        bg.color = new Color(0, 0, 0, 1);

        //Reset Rotation
        transform.rotation = Quaternion.identity;

        //Randomize Spin Force
        float spinForce = UnityEngine.Random.Range(minSpinForce, maxSpinForce);

        //Set Resistance Fource
        float drag = maxDrag;

        AudioManager.Instance.Play("event:/UI/WheelSpin", 2);

        while (true)
        {
            // 1080° is three full turns, so frame is eased toward its unrotated orientation by a
            // factor of 30 × deltaTime each frame.
            frame.rotation = Quaternion.Lerp(frame.rotation, Quaternion.Euler(0, 0, 1080), RealTime.deltaTime * 30);

            if (drag > minDrag)
            {
                drag -= dragLossRate * RealTime.deltaTime;
            } else {
                drag = minDrag;
            }

            // Example with default settings: a force of 55, with drag falling from 100 at 10 per
            // second, reaches zero after about 0.58 s (100t − 5t² = 55).
            spinForce -= (drag * RealTime.deltaTime);

            // A negative angle about Z makes eulerAngles.z count down from 360, e.g. 359.4 after a
            // 0.6° step.
            transform.Rotate(Vector3.forward, -spinForce * RealTime.deltaTime);

            CheckTicks();

            // Once the speed is used up, GetResults takes over and this loop is halted.
            if (spinForce <= 0)
            {
                spinForce = 0;
                StartCoroutine(GetResults());
                StopCoroutine(spinRoutine);
            }

            yield return null;
        }
    }

    private IEnumerator GetResults()
    {
        hostAnim.Play("Idle");

        // Example: z = 100 falls in [67.5, 112.5) and gives index 2; z = 350 falls in sector 0.
        float _normalRotation = transform.rotation.eulerAngles.z;

        int index = 0;

        if ((_normalRotation >= itemRanges[0, 0] || _normalRotation < itemRanges[0, 1]))
        {
            index = 0;
        }
        else if (_normalRotation >= itemRanges[1, 0] && _normalRotation < itemRanges[1, 1])
        {
            index = 1;
        }
        else if (_normalRotation >= itemRanges[2, 0] && _normalRotation < itemRanges[2, 1])
        {
            index = 2;
        }
        else if (_normalRotation >= itemRanges[3, 0] && _normalRotation < itemRanges[3, 1])
        {
            index = 3;
        }
        else if (_normalRotation >= itemRanges[4, 0] && _normalRotation < itemRanges[4, 1])
        {
            index = 4;
        }
        else if (_normalRotation >= itemRanges[5, 0] && _normalRotation < itemRanges[5, 1])
        {
            index = 5;
        }
        else if (_normalRotation >= itemRanges[6, 0] && _normalRotation < itemRanges[6, 1])
        {
            index = 6;
        }
        else if (_normalRotation >= itemRanges[7, 0] && _normalRotation < itemRanges[7, 1])
        {
            index = 7;
        }

        Debug.Log("Getting Results: " + transform.rotation.eulerAngles.z);

        itemRenderers[index].GlowItem();

        // Fades the background from black to white at 8 × deltaTime per frame before the result is
        // reported.
        while (bg.color != Color.white)
        {
            bg.color = Color.Lerp(bg.color, Color.white, RealTime.deltaTime * 8);
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        

        // Listeners receive the sector index, which equals the index of the glowing renderer.
        if (OnEndedSpin != null) OnEndedSpin(index);

        StopAllCoroutines();
    }

    private void CheckTicks()
    {
        float _normalRotation = transform.rotation.eulerAngles.z;

        // Example: after a reset _abs is 7, so the tick plays when z first drops below 337.5;
        // curTickIndex then drops and _abs becomes 6, whose range starts below 292.5.
        int _abs = Math.Abs((curTickIndex - 1) % 8);

        if (_abs == 0) {
            // Sector 0 wraps through 0°, so it is tested with OR here.
            if (_normalRotation >= itemRanges[_abs, 0] || _normalRotation < itemRanges[_abs, 1]) {
                PlayAudioTick();
            }
        }

        if (_normalRotation >= itemRanges[_abs, 0] && _normalRotation < itemRanges[_abs, 1]) {
            PlayAudioTick();
        }

        Debug.Log(_normalRotation + "  " + curTickIndex);
    }

    private void PlayAudioTick()
    {
        AudioManager.Instance.Play("event:/UI/WheelTick");
        // Lowering the counter moves the expected sector down by one, so each sector ticks once
        // per pass.
        curTickIndex--;
    }
}
