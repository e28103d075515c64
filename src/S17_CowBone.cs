/*
 * Puts a cow bone back into its hiding spot. While the bone is missing, using the "s7_cow_bone"
 * item places it and clears hint 7. Touching it without that item starts a fire damage scene. Once
 * the bone is shown, touches do nothing.
 */
using UnityEngine;

public class S17_CowBone : Obj_ExistHidedItem {
    // 숨겨져있는 소뼈.
    [SerializeField] private GameObject m_CowBone;
    // 스페셜 오퍼레이션
    [SerializeField] private Spine.Unity.SkeletonAnimation m_Spine_Fire = null;



    // 아이템 사용했나 안했나?
    protected override bool IsCanFind()
    {
        if (m_CowBone.activeSelf == false) {
            if (Inventory.Shared.IsUsingItem("s7_cow_bone")) {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                Inventory.Shared.RemoveUsingItem();
                // 연출.
                m_CowBone.SetActive(true);
                Hint_Controller.GetInstance().Set_HintClear(7);
            }
            else {
                // Any touch without the cow bone item, whether another item or none, leads to
                // damage.
                Select_Damage();
            }
        }
        return true;
    }


    public override void Find()
    {
        if (IsCanFind()) {

        }
    }


    // 스페셜 오퍼레이션의 위력을 보여줍니다.
    private void Select_Damage()
    {
        // Skipped while another damage scene plays, so the fire effect is not restarted mid-scene.
        if (DamageController.IsDamage == false) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
            // 스파인 켜주고
            m_Spine_Fire.gameObject.SetActive(true);
            // 애니메이션 시간.
            m_Spine_Fire.state.SetAnimation(0, "animation", false);
            DamageController.GetInstance().Show_DamageType_1(4, new vv_Handler(DamageEnd));
        }
    }
    /// <summary>
    /// Called back by DamageController when damage type 4 ends, to hide the fire effect again.
    /// </summary>
    private void DamageEnd()
    {
        m_Spine_Fire.gameObject.SetActive(false);
    }
}
