/*
 * Singleton that drives the UI star effects from a pool of StarPartical objects. Init prewarms the
 * pool. Burst launches a batch of stars with StartMove, from explicit arguments or from a
 * Hashtable of named options. StartEmit runs a coroutine that emits stars one at a time until
 * EndEmit. GetFreeStar reuses a pooled star or instantiates one from star_prefab, so the pool
 * grows on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UIParticalSystem : MonoSingleton<UIParticalSystem> {

    public MonoRecyclablePool<StarPartical> pool = new MonoRecyclablePool<StarPartical>();
    public GameObject star_prefab;
    public Color[] star_colors;
    public int single_point_count = 5;
    public float init_speed;
    public int rotate_speed;
    public float acc_speed;
    public float life_time;
    public float delay_range;

    public bool gui_test = false;

    public float interval;
    public float area_range;
    float emit_next_time;
    Coroutine emit_coroutine;

    void OnGUI () {
        if (gui_test){
            if (GUILayout.Button("my position")) {
                Debug.Log (transform.position);
            }


            if (GUILayout.Button ("test brust")) {
                Burst (transform.position, single_point_count, 0, init_speed, rotate_speed, acc_speed, life_time, 70, 90, delay_range);
            }

            if (GUILayout.Button ("test emit start")) {
                StartEmit (transform.position, area_range, interval);
            }

            if (GUILayout.Button ("test emit end")) {
                EndEmit ();
            }
        }
    }

    public void Init () {
        // Prewarms 50 stars in two batches of 25, 40 frames apart, with the first batch 40 frames
        // after the call.
        GameUtils.WaitForFramesDo(40, ()=>{ 
            SetBelowDialogLayer();
            AddNewStar(25);

            GameUtils.WaitForFramesDo(40, ()=>{
                AddNewStar(25);
            });
        });
    }

    public void SetTransform(Transform parent, int index){
        transform.SetParent(parent, true);
        transform.SetSiblingIndex(index);
    }

    public void SetBelowDialogLayer(){
    }

    //爆发粒子
    public void Burst(Vector3 basic_position, int count, float min_init_speed, float max_init_speed, int rotate_speed, float acc_speed, float life_time, int size_min, int size_max, float delay_range, float slow_down_time = 0 ,bool scale_half = false, Vector2 area = default(Vector2)){

        // For each star: speed between min and max, spin in [-rotate_speed, rotate_speed), size
        // from size_min to size_max-1 because the int range excludes its max, and a delay up to
        // delay_range.
        for (int i = 0; i < count; i++) {
            Vector3 position = basic_position;
            // A non-zero area gives a random offset within plus or minus area on x and y, scaled
            // by ui_to_world_rate.
            if(area != default(Vector2))
                position += new Vector3(UnityEngine.Random.Range(-area.x, area.x), UnityEngine.Random.Range(-area.y, area.y), 0) * UIPositionHelper.ui_to_world_rate;
            // star_colors must not be empty, or the index 0 fails.
            GetFreeStar().StartMove(position, UnityEngine.Random.Range(min_init_speed, max_init_speed), UnityEngine.Random.Range(-rotate_speed, rotate_speed), acc_speed, life_time, UnityEngine.Random.Range(size_min, size_max), UnityEngine.Random.Range(0, delay_range), slow_down_time, scale_half, star_colors[UnityEngine.Random.Range(0,star_colors.Length)]);
        }
    }

    public void Burst(Hashtable args){
        // Each value must be boxed as the exact type it is cast to, e.g. count as an int and
        // initspeed as a float; a double throws. Missing keys fall back to the defaults shown.
        int count = args ["count"] != null ? (int)args ["count"] : 1;
        // position has no default, so a missing key throws on unboxing.
        Vector3 position = (Vector3)args ["position"];
        Vector3 area = args ["area"] != null ? (Vector3)args ["area"] : Vector3.zero;
        // z is cleared so only x and y decide whether an offset is used.
        area.z = 0f;
        float init_speed = args ["initspeed"] != null ? (float)args ["initspeed"] : 400f;
        int rotate_speed = args ["rotatespeedrange"] != null ? (int)args ["rotatespeedrange"] : 0;
        float acc_speed = args ["accspeed"] != null ? (float)args ["accspeed"] : 0f;
        float life_time = args ["lifetime"] != null ? (float)args ["lifetime"] : 0.6f;
        float delay_range = args ["delayrange"] != null ? (float)args ["delayrange"] : 0.1f;
        float slow_down_time = args ["slowdowntime"] != null ? (float)args ["slowdowntime"] : 0f;

        bool scale_half = args ["scalehalf"] != null && (bool)args ["scalehalf"];

        for (int i = 0; i < count; i++) {

            Vector3 pos = position;

            if(area != Vector3.zero)
                pos += new Vector3(UnityEngine.Random.Range(-area.x, area.x), UnityEngine.Random.Range(-area.y, area.y), 0) * UIPositionHelper.ui_to_world_rate;
            // This overload fixes size at 70 to 89 and gives every star the same speed.
            GetFreeStar ().StartMove (pos, init_speed, UnityEngine.Random.Range (-rotate_speed, rotate_speed), acc_speed, life_time, UnityEngine.Random.Range (70, 90), UnityEngine.Random.Range (0, delay_range), slow_down_time, scale_half, star_colors [UnityEngine.Random.Range (0, star_colors.Length)]);
        }
    }

    //粒子持续发射
    public void StartEmit(Vector3 position, float area_range, float interval){
        // Stops any running emission first, so only one emitter runs at a time.
        EndEmit();
        emit_next_time = Time.time;
        emit_coroutine = StartCoroutine(Emit(position, area_range, interval));
    }

    public IEnumerator Emit(Vector3 position, float area_range, float interval){
        while(true){
            yield return null;

            // At most one star leaves per frame. If interval is shorter than a frame,
            // emit_next_time falls behind and a star leaves every frame. With interval 0.1 at 60
            // fps, one leaves about every sixth frame.
            if(Time.time > emit_next_time){
                emit_next_time += interval;
                // Fixed emit values: speed 400, acceleration 50, life 1.2s, size 50 to 69.
                GetFreeStar().StartEmit(position, area_range, 400, UnityEngine.Random.Range (-rotate_speed, rotate_speed), 50, 1.2f, UnityEngine.Random.Range(50,70), star_colors[UnityEngine.Random.Range(0,star_colors.Length)]);
            }
        }
    }

    public void EndEmit(){
        if(emit_coroutine != null)
            StopCoroutine(emit_coroutine);
    }

    public StarPartical GetFreeStar(){
        StarPartical star = pool.GetRecyclableObject();
        // A null from the pool means no star is free, so a new one is made and the pool grows.
        if (star == null) {
            star = AddNewStar();
        }
        return star;
    }

    public void AddNewStar(int count){
        int i = 0;
        // Runs exactly count times; 0 or less makes none.
        while(i++ < count){
            // Prewarmed stars get the same unexposed, recyclable state a star gets at the end of
            // its life.
            AddNewStar().SetUnexposed().SetRecyclable();
        }
    }

    public StarPartical AddNewStar(){
        StarPartical newStar = Instantiate(star_prefab).GetComponent<StarPartical>();
        pool.AddWithIRecycledInit(newStar);
        return newStar;
    }
}
