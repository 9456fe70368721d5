/*
 * Every LateUpdate picks the nearest fish smaller than the player and marks it on screen, with an
 * arrow at the player and a frame around the target, both tinted with the fish's MarkColor.
 * SetLevel must be called first; until then nothing happens. The arrow's angle is also passed to
 * the player through TargetDir, which receives a fixed value when there is no target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetCheck : MonoBehaviour
{
    private List<Fish> canEatList = new List<Fish>();
    private static TargetCheck instance;
    public static TargetCheck _Instance
    {
        get
        {
            if (instance == null)
            {
                // Found lazily on first access and then cached; it stays null if the scene has no
                // TargetCheck.
                instance = FindObjectOfType<TargetCheck>();
            }
            return instance;
        }
    }
    private Fish player;

    private Fish targetFish;
    private Transform level;

    //箭头
    public RectTransform targetArrow;
    //包围框
    public RectTransform targetFrame;

    private Fish preTargetFish;

    public Image arrowSprite;
    public Image frameSprite;

    void Start()
    {
       
    }

    public void SetLevel(Level level)
    {
        this.level = level.transform;
        this.player = level.player.GetComponent<FishMoveController>();
    }

    private void LateUpdate()
    {
        if (level == null || player == null) return;
        var list = new List<Fish>(level.GetComponentsInChildren<Fish>());

        //获取可以吃掉的鱼的列表
        canEatList = list.FindAll(item =>
        {
            // Only strictly smaller fish qualify, which also leaves out the player should it be
            // found in the level.
            return item.Length < player.Length;
        });
        
        //计算可以吃掉的鱼里面离玩家最近的鱼
        Fish targetFishTemp = null;
        //最大判断距离
        float minDistance = 999;
        for (int i = 0; i < canEatList.Count; i++)
        {
            float distanceTemp = Vector3.Distance(canEatList[i].transform.position, player.transform.position);
            if (distanceTemp < minDistance)
            {
                minDistance = distanceTemp;
                targetFishTemp = canEatList[i];
            }
        }
        //大于玩家30倍或者小于3倍就不算
        if (minDistance > player.transform.localScale.x * 30 || minDistance < player.transform.localScale.x * 3)
        {
            targetFishTemp = null;
        }

        targetFish = targetFishTemp;

        if (targetFish != null && targetFish.GetComponent<BoxCollider2D>() != null)
        {
            targetArrow.gameObject.SetActive(true);
            targetFrame.gameObject.SetActive(true);
            arrowSprite.color = targetFish.MarkColor;
            frameSprite.color = targetFish.MarkColor;
            //目标箭头大小
            float lengthTemp = targetFish.Length / player.Length;
            // The square root softens the ratio: a fish a quarter of the player's length gives
            // 0.5, while one at 0.04 gives 0.2, which is raised to the 0.3 floor.
            lengthTemp = Mathf.Sqrt(lengthTemp);
            if (lengthTemp < 0.3f)
            {
                lengthTemp = 0.3f;
            }
            arrowSprite.transform.localScale = Vector3.one * lengthTemp;
            //箭头旋转逻辑
            var targetDir = targetFish.transform.position - player.transform.position;
            targetArrow.rotation = Quaternion.FromToRotation(Vector3.up, targetDir);
            player.TargetDir(targetArrow.eulerAngles, false);
            //箭头定位逻辑
            Vector2 vector = Camera.main.WorldToViewportPoint(player.transform.position);
            // Viewport coordinates run from 0 to 1, so subtracting 0.5 centres them on the parent
            // rect: an x of 0.75 in a 1080-wide parent becomes 270.
            targetArrow.localPosition = new Vector2((vector.x - 0.5f) * targetArrow.parent.GetComponent<RectTransform>().rect.width, (vector.y - 0.5f) * targetArrow.parent.GetComponent<RectTransform>().rect.height);
            //包围框定位
            Vector2 vector2 = Camera.main.WorldToViewportPoint(targetFish.transform.TransformPoint(targetFish.GetComponent<BoxCollider2D>().offset));
            targetFrame.localPosition = new Vector2((vector2.x - 0.5f) * targetFrame.parent.GetComponent<RectTransform>().rect.width, (vector2.y - 0.5f) * targetFrame.parent.GetComponent<RectTransform>().rect.height);
            //包围框大小
            float cameraHalfFOV = Camera.main.fieldOfView * Mathf.Deg2Rad * 0.5f;
            float cameraRatio = Camera.main.aspect;
            // These are half the view height and width 10 units away from a perspective camera
            // with this field of view. Dividing half the collider by them gives the collider's
            // screen share: a width of 2 over a half field of 5 is 0.2, which times a 1080-wide
            // parent is 216, plus 10 is 226, and the frame is never under 110.
            float fieldHeight = 10 * Mathf.Tan(cameraHalfFOV);
            float fieldWidth = fieldHeight * cameraRatio;
            float colliderWidth = Mathf.Abs(targetFish.transform.localScale.x * targetFish.GetComponent<BoxCollider2D>().size.x);
            float colliderHeight = Mathf.Abs(targetFish.transform.localScale.y * targetFish.GetComponent<BoxCollider2D>().size.y);
            float temp1 = colliderWidth / 2 / fieldWidth;
            float temp2 = colliderHeight / 2 / fieldHeight;
            float width = Mathf.Max(100, temp1 * targetFrame.parent.GetComponent<RectTransform>().rect.width) + 10;
            float height = Mathf.Max(100, temp2 * targetFrame.parent.GetComponent<RectTransform>().rect.height) + 10;
            targetFrame.sizeDelta = new Vector2(width, height);
            targetFrame.eulerAngles = targetFish.transform.eulerAngles;
        }
        else
        {
            targetArrow.gameObject.SetActive(false);
            targetFrame.gameObject.SetActive(false);
            player.TargetDir(Vector3.back * 90, true);
        }
    }
}
