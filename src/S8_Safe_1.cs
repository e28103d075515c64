/*
 * Safe that needs two taps: while affectedObjs[0] is shown, using drill 2 swaps it for
 * affectedObjs[1] and clears hint 2. Any other tap only plays a sound, and neither case counts as
 * a find.
 */
using UnityEngine;
using COMMON;

public class S8_Safe_1 : Obj_ExistHidedItem {

    protected override bool IsCanFind() {
        if ( affectedObjs[0].activeSelf ) {

            if ( Inventory.Shared.IsUsingItem("s8_drill_2") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                affectedObjs[0].SetActive(false);
                affectedObjs[1].SetActive(true);
                Hint_Controller.GetInstance().Set_HintClear(2);
            } else {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
            }

            return false;
        }
        // Once affectedObjs[0] is hidden, the next tap reaches Find, which hides this object and
        // shows affectedObjs[2].
        return true;
    }

    public override void Find() {
        if ( IsCanFind() ) {
            // 사운드 찾았다
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Success);

            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;

            affectedObjs[2].SetActive(true);
        }
    }
}
