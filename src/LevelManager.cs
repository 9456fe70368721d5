/*
 * Builds and tears down the level prefab and spawns fish for each stage. CreateLevel replaces
 * whatever sits under levelParent and hands the new Level to TargetCheck. Each gameStage event
 * then starts one spawning coroutine per configured fish entry and zooms the camera according to
 * the stage goal. A finish event stops all spawning, and recycleLevel destroys the level object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public List<FishType> fishTypes;
    public static LevelManager Instance;
    //关卡预设
    private Level curLevel;
    //关卡父物体
    public Transform levelParent;
    public TargetCheck targetCheck;

    private void Awake()
    {
        Instance = this;

        GameManager.gameEvent += GameEvent;
        GameManager.gameStage += GameStage;
    }

    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
        GameManager.gameStage -= GameStage;
    }

    public Level GetLevel()
    {
        return curLevel;
    }

    private void GameStage(int stage)
    {
        StageData stageData = curLevel.levelData.stageData[stage];
        for (int i = 0; i < stageData.productFish.Length; i++)
        {
            StartCoroutine("CreateFish", stageData.productFish[i]);

            // The zoom size is picked from the stage goal: a goal of 5 or less gives 5, and the
            // steps up to 45 give 8, 11, 14 and 17, with 20 above that, so a goal of 20 gives 11.
            // The tween starts once per fish entry, so a stage with no entries does not zoom.
            if (stageData.stageGoal <= 5)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 5, 0.7f).SetEase(Ease.InBack);
            }
            else if (stageData.stageGoal <= 15)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 8, 0.7f).SetEase(Ease.InBack);
            }
            else if (stageData.stageGoal <= 25)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 11, 0.7f).SetEase(Ease.InBack);
            }
            else if (stageData.stageGoal <= 35)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 14, 0.7f).SetEase(Ease.InBack);
            }
            else if (stageData.stageGoal <= 45)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 17, 0.7f).SetEase(Ease.InBack);
            }
            else
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 20, 0.7f).SetEase(Ease.InBack);
            }
        }
    }

    IEnumerator CreateFish(ProductFishData data)
    {
        int pose = 0;
        int createNum = 0;
        FishData fishData = DataMgr.Instance.GetFishDataByType(data.fish.fishType);
        // Only successful spawns count toward maxNum; a tick where the pool is full still waits
        // freshTime and then tries again, so the coroutine can keep running until EndGame stops
        // it.
        while (createNum < data.maxNum)//数量大于maxNum退出
        {
            if (gamedata.Instance.Fishlist[fishData.FishID] <= data.maxFishNum)//鱼池数量大于maxFishNum停止刷新
            {
                Fish fish = Instantiate(data.fish,curLevel.fishParent);
                gamedata.Instance.Fishlist[fishData.FishID]++;
                // Spawn points cycle through poses, so with three poses the fifth fish uses
                // poses[1]. A z of -1 turns the fish to face left, and any other value leaves dir
                // as instantiated.
                fish.transform.localPosition = new Vector3(data.poses[pose % data.poses.Length].x, data.poses[pose % data.poses.Length].y, 0);//鱼的坐标
                if (data.poses[pose % data.poses.Length].z == -1)//判断初始左右方向
                {
                    fish.dir = Vector2.left;
                }
                pose++;
                createNum++;
            }
            yield return new WaitForSeconds(data.freshTime);
        }
    }

    //游戏事件监听
    public void GameEvent(E_GameState state)
    {
        switch (state)
        {
            case E_GameState.start:
                break;
            case E_GameState.finish:
                EndGame();
                break;
            case E_GameState.recycleLevel:
                RecycleLevel();
                break;
        }
    }

    //创建关卡
    public void CreateLevel(int levelIndex)
    {
        LevelData data = DataMgr.Instance.GetLevelDataById(levelIndex);
        // Only the first child is destroyed, and Destroy takes effect at the end of the frame, so
        // the old level still exists while the new one is created.
        if (levelParent.childCount > 0)
        {
            Destroy(levelParent.GetChild(0).gameObject);
        }
        GameObject levelGo = Instantiate(data.prefab, levelParent);
        curLevel = levelGo.GetComponent<Level>();
        curLevel.levelData = data;
        curLevel.transform.localPosition = Vector3.zero;
        targetCheck.SetLevel(curLevel);
    }

    public void EndGame()
    {
        // Stops every CreateFish spawner, since all of them run on this component.
        StopAllCoroutines();
    }

    public void RecycleLevel()
    {
        if (curLevel != null)
        {
            Destroy(curLevel.gameObject);
        }
    }
}
