/*
 * A pooled UI star particle that moves itself in Update once started. UIParticalSystem calls
 * StartMove for bursts or StartEmit for steady emission; each sets position, size, color and
 * motion and marks the star in use through OnLifeStart. ParticalUpdate applies acceleration,
 * movement and spin each frame until life_time has passed, then Stop hides the star and OnLifeEnd
 * makes it recyclable.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarPartical : MonoRecyclableObject {

    private bool moving = false;

    private float acc_speed;
    private float move_start_time;
    private float life_time;
    private Vector2 velocity;
    private float velocity_factor;
    private int rotate_speed;
    private static Vector3 half = new Vector3(0.5f, 0.5f, 1);

    RectTransform _tran;
    RectTransform tran
    {
        get
        {
            if (_tran == null)
            {
                _tran = GetComponent<RectTransform>();
                if (_tran == null)
                {
                    _tran = gameObject.AddComponent<RectTransform>();
                }
            }
            return _tran;
        }
    }

    Graphic _startGraphics;
    Graphic StartGraphics
    {
        get
        {
            if (_startGraphics == null)
            {
                _startGraphics = GetComponent<Image>();
            }
            return _startGraphics;
        }
    }


    Image _image;
    public Image image{
        get{
            if (_image == null) {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }

    // Update is called once per frame
    void Update () {
        if(moving)
            ParticalUpdate();
    }

    public void StartMove(Vector3 position, float init_speed, int rotate_speed, float acc_speed, float life_time, int size, float delay, float slow_down_time = 0, bool scale_half = false, Color color = default(Color)){
        OnLifeStart();

        tran.position = position;
        tran.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0,360));
        tran.localScale = Vector3.one;
        tran.sizeDelta = new Vector2(size, size);
        // Keeps the hue but gives each star a random alpha from 0.65 to 1; an omitted color is
        // transparent black, so the star shows black.
        image.color = new Color(color.r, color.g, color.b, UnityEngine.Random.Range(0.65f, 1f));

        this.rotate_speed = rotate_speed;
        this.acc_speed = acc_speed;
        this.life_time = life_time;
        // The direction is random and the length is exactly init_speed.
        velocity = UnityEngine.Random.insideUnitCircle.normalized * init_speed;
        velocity_factor = 1;

        // Nothing shows or moves until the delay ends, and the lifetime clock starts then, not at
        // the call.
        GameUtils.WaitForSecondsDo(delay, ()=>{

            if (slow_down_time != 0) {
                // Tweens velocity_factor down to 0 over slow_down_time, slowing the star to a
                // stop; 0 skips this.
                DOTween.To ( ()=> { return velocity_factor; }, (x)=>{ velocity_factor = x;}, 0, slow_down_time);
            }

            move_start_time = Time.time;

            gameObject.SetActive(true);
            moving = true;

            if(scale_half){
                tran.DOScale(half, life_time);
            }

            // The fade to alpha 0 fills the second half of life and ends just as ParticalUpdate
            // stops the star.
            GameUtils.WaitForSecondsDo(life_time / 2, ()=>{
                StartGraphics.DOColor(new Color(color.r, color.g, color.b, 0), life_time / 2);
            } );
        });
    }

    public void StartEmit(Vector3 position, float area_range, float init_speed, int rotate_speed, float acc_speed, float life_time, int size, Color color = default(Color)){
        OnLifeStart();

        Vector2 insideUnitCircle = UnityEngine.Random.insideUnitCircle;
        // The same random point sets both the offset and the velocity, so stars farther from the
        // centre start faster, up to init_speed, and move outward.
        tran.position = position + new Vector3(insideUnitCircle.x, insideUnitCircle.y) * area_range;
        velocity = insideUnitCircle * init_speed;
        velocity_factor = 1;
        tran.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0,360));
        tran.sizeDelta = new Vector2(size, size);

        this.rotate_speed = rotate_speed;
        this.acc_speed = acc_speed;
        this.life_time = life_time;
        image.color = new Color(color.r, color.g, color.b, 0);

        tran.localScale = Vector3.zero;

        move_start_time = Time.time;

        gameObject.SetActive(true);
        moving = true;

        StartGraphics.DOColor(new Color(color.r, color.g, color.b, 1), life_time / 4);
        tran.DOScale(Vector3.one, life_time / 4);

        // With life_time 1.2, fade-in and growth take 0.3s; the fade-out and shrink to half start
        // at 0.8s and last 0.4s, ending at 1.2s.
        GameUtils.WaitForSecondsDo(life_time /3 * 2, ()=>{
            StartGraphics.DOColor(new Color(color.r, color.g, color.b, 0), life_time / 3);
            tran.DOScale(half, life_time / 3);
        } );
    }

    void ParticalUpdate () {
        if(Time.time - move_start_time >= life_time){
            Stop();
            return;
        }

        // acc_speed lowers the vertical velocity each second; velocity_factor scales only the
        // step, not the stored velocity.
        velocity.y -= acc_speed * Time.deltaTime;
        // _tran is used directly because StartMove or StartEmit already filled it by reading tran.
        _tran.anchoredPosition += velocity * velocity_factor * Time.deltaTime;
        _tran.Rotate(Vector3.forward, rotate_speed * Time.deltaTime);
    }

    public void Stop(){
        moving = false;
        gameObject.SetActive(false);
        OnLifeEnd();
    }



    public void OnLifeStart(){
        SetExposed();
        SetUnrecyclable();
    }

    public void OnLifeEnd(){
        SetUnexposed();
        SetRecyclable();
    }

    /// <summary>
    /// Runs when the pool takes a new star: parents it under UIParticalSystem and hides it.
    /// </summary>
    public override void IRecycledInit (object arg = null) {
        tran.SetParent(UIParticalSystem.Instance.transform);
        gameObject.SetActive(false);
        IRecycledReset();
    }

    public override void IRecycledReset (object arg = null) {
    }

    public override void Dispose () {

    }

    /// <summary>
    /// The argument must be a boxed float; any other type throws on the cast.
    /// </summary>
    public Action<object> SetVelocityFactor() {
        return delegate(object a){
            velocity_factor = (float)a;
        };
    }
}
