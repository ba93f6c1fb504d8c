/*
 * Animates the pack progress bar on the level summary dialog. InitData sizes the bar and label for
 * the levels done before the current one, and Action later grows them by one level. InitData must
 * run first, because it sets the view, target width and index that DoChange uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using SelbeRix.Utils;

public class LevelSummaryEffect : MonoBehaviour
{
    private LevelSummaryDialog view;
    /// <summary>
    /// Bar width, in sizeDelta units, at full progress.
    /// </summary>
    private float total = 649f;

    public Text progressInfo;
    public RectTransform progressImg;
    private Vector2 newWidth;
    private int newIndex;

    public Animation girlAnim;

    public void InitData()
    {
        view = GetComponent<LevelSummaryDialog>();

        float progress = 0.0f;
        int maxIndex = DictLevelMgr.GetDictLevelListByPackID(Singleton<LevelDataMgr>.Instance.CurDictPack.id).Count;
        if (DictLevelMgr.GetLevelIndexInPack(Singleton<LevelDataMgr>.Instance.CurrentLevelID) == 0)
        {
            progress = 0;
        }
        else
        {
            int index = DictLevelMgr.GetLevelIndexInPack(Singleton<LevelDataMgr>.Instance.CurrentLevelID);
            float percent = (float)index / (float)maxIndex;
            progress = Mathf.Max((total * percent), 0);
        }

        newIndex = DictLevelMgr.GetLevelIndexInPack(Singleton<LevelDataMgr>.Instance.CurrentLevelID) + 1;
        // With 25 levels in the pack and index 4, the bar starts at 649 × 4 / 25 = 103.84 with
        // label 4/25, and newWidth is 649 × 5 / 25 = 129.8.
        newWidth = new Vector2(total * ((float)newIndex / (float)maxIndex), progressImg.sizeDelta.y);
        progressImg.sizeDelta = new Vector2(progress, progressImg.sizeDelta.y);

        progressInfo.text = string.Format("{0}/{1}", newIndex - 1, DictLevelMgr.GetDictLevelListByPackID(Singleton<LevelDataMgr>.Instance.CurDictPack.id).Count);
    }

    public void Action()
    {
        GameUtils.WaitForSecondsDo(1.3f, delegate()
        {
            AudioUtils.PlayLongSound(Audios.jiesuan_taiyang.ToString(), false);   
        });
        StartCoroutine(DoChange());
    }

    IEnumerator DoChange()
    {
        // After two seconds the view refreshes and the bar tweens to newWidth over half a second;
        // only then does the label show newIndex.
        yield return new WaitForSeconds(2);
        view.UpdateByViewVO();
        progressImg.DOSizeDelta(newWidth, .5f).OnComplete(delegate()
        {
            progressInfo.text = string.Format("{0}/{1}", newIndex, DictLevelMgr.GetDictLevelListByPackID(Singleton<LevelDataMgr>.Instance.CurDictPack.id).Count);
        });
        girlAnim.CrossFade("Ani_girl_wait");
    }
}
