/*
 * Turns single-finger touch into swipe and tap signals. Touch_Control runs every frame, follows
 * the first touch from its start point and passes the drag vector to Confirm_Direct, which sets
 * one direction flag and broadcasts the direction as "Input_Linter". Direction and shoot flags
 * last only until Close_Input clears them a frame later. The "turn_off_Input" event toggles
 * Is_Stop, and listen_Poss matches incoming directions against password.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inputsystem : SigleManger_Mono<Inputsystem>
{
    private Vector2 fingerStartPosition;   // 起始点击点
    private float Swipe_Distance;
    private Vector2 swipeDirection;        // 滑动方向向量

    public bool IsUpSwipe;
    public bool IsDownSwipe;
    public bool IsLeftSwipe;
    public bool IsRightSwipe;
    public bool IsShoot;
    public bool Is_Stop;

    public float dragSpeedFactor = 10f;
    public float maxForceMagnitude = 100f;
    public bool istouch;
    
    /// <summary>
    /// Direction sequence for listen_Poss; input_num counts how many entries have matched so far.
    /// </summary>
    public List < input_type > password;
    private int input_num;
    bool finish_input;

    public override void Awake()
    {
        base.Awake();
        input_num = 0;
        Is_Stop = false;
        SigleManger<EventManager>.instatnce.AddEvent<bool>("turn_off_Input", turn_off_Input);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<bool>("turn_off_Input", turn_off_Input);
    }
    void Update()
    {
        Touch_Control();
    }
    public void Touch_Control()
    {
        if (Is_Stop)
        {
            istouch = false;
            return;
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // 记录触摸起始位置
            istouch = true;
            fingerStartPosition = Input.GetTouch(0).position;
            swipeDirection = Vector2.zero;
            Swipe_Distance = 0;
        }

        // 计算滑动方向
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved&&istouch)
        {
            Swipe_Distance = Vector2.Distance(Input.GetTouch(0).position, fingerStartPosition);
            swipeDirection = Input.GetTouch(0).position - fingerStartPosition;
        }
        // A drag longer than 300 pixels counts as a swipe before the finger lifts. Clearing
        // istouch makes later moves of the same touch be ignored until a new Began.
        if(Swipe_Distance> 300)
        {
            Confirm_Direct(swipeDirection);
            istouch = false;
            Swipe_Distance = 0;
            fingerStartPosition = Input.GetTouch(0).position;
            return;
        }
        // 检测触摸结束
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && istouch)
        {
            istouch = false;
            // On release, under 30 pixels is a tap that sets IsShoot; 30 to 300 pixels still reads
            // as a swipe.
            if (Swipe_Distance < 30)
            {
                IsShoot = true;
                StartCoroutine(Close_Input());
                Swipe_Distance = 0;
                return;
            }
            Confirm_Direct(swipeDirection);
            Swipe_Distance = 0;

        }
        
    }
    public void Confirm_Direct(Vector2 direct)
    {
        input_type in_put;
        // The larger axis decides, and equal magnitudes go to vertical. For example, (120, -350)
        // gives Down.
        if (Mathf.Abs(direct.x) > Mathf.Abs(direct.y))
        {
            // 水平滑动
            if (direct.x > 0)
            {
                // 右滑动
                IsRightSwipe = true;

                in_put = input_type.Right;
            }
            else
            {
                // 左滑动
                IsLeftSwipe = true;
                in_put = input_type.Left;
            }
        }
        else
        {
            // 垂直滑动
            if (direct.y > 0)
            {
                // 上滑动
                IsUpSwipe = true;
                in_put = input_type.Up;
            }
            else
            {
                // 下滑动
                IsDownSwipe = true;
                in_put = input_type.Down;
            }
        }
        SigleManger<EventManager>.instatnce.InvokEvent<input_type>("Input_Linter", in_put);
        StartCoroutine(Close_Input());
    }

    public IEnumerator Close_Input()
    {
        // The flags stay set until the coroutine resumes on the next frame.
        yield return null;
        IsRightSwipe = false;
        IsLeftSwipe = false;
        IsUpSwipe = false;
        IsDownSwipe = false;
        IsShoot = false;
    }
   
    public void turn_off_Input(bool is_input)
    {
        // Passing true blocks touch handling and clears istouch.
        Is_Stop = is_input;
    }
    public void listen_Poss(input_type type)
    {
        // A match advances input_num, and any mismatch resets it to 0 without counting that input
        // as a new first entry. With Up, Up, Down, the inputs Up, Up, Up end at 0. After a full
        // match, finish_input stays true, so the achievement is granted once.
        if (type == password[input_num]&&!finish_input)
        {
            input_num++;
            if (input_num >= password.Count)
            {
                input_num = 0;
                finish_input = true;
                SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement("原来你也玩...魂斗罗");
            }
        }
        else
        {
            input_num = 0;
        }
    }
}
