/*
 * Gives a scene object two visual states and lets it be picked up by touch. Awake binds a
 * SpriteRenderer or, if there is none, a UI2DSprite, and the sprite and enable calls then write to
 * whichever one was found. Sprite_OnOff swaps the sprite and the two collider groups according to
 * b_canEnableSprite, then flips that flag, so repeated calls alternate between the states. A
 * trigger hit from a "Touch"-tagged collider during an active touch calls Find, which clears
 * b_exist until Reset_Item restores it. Obj_ExistHidedItem extends Find so that it also toggles
 * the visibility of the hidden items linked to it.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Obj : MonoBehaviour {
    [SerializeField]
    [Header ( "Enable Sprite" )]
    public bool b_canEnableSprite = false;

    [SerializeField] protected Sprite m_ObjSpriteOff;
    [SerializeField] protected Sprite m_ObjSpriteOn;

    protected SpriteRenderer m_spriteRenderer;
    /// <summary>
    /// Only looked up when the object has no SpriteRenderer, so at most one of the two renderers is
    /// used.
    /// </summary>
    protected UI2DSprite m_UIsprite;

    public UI_Popup_Base m_UI_Popup_Base;

    [SerializeField] protected List<Collider2D> m_ObjColliderOffList = new List<Collider2D> ();
    [SerializeField] protected List<Collider2D> m_ObjColliderOnList = new List<Collider2D> ();

    [SerializeField]
    [Header ( "Affected Objs" )]
    protected List<GameObject> affectedObjs = new List<GameObject> ();

    void Awake() {
        // Runs in Awake so the renderer is bound before any Sprite_OnOff, EnableSprite or trigger
        // call reaches it.
        m_spriteRenderer = GetComponent<SpriteRenderer> ();

        if ( m_spriteRenderer == null ) {
            m_UIsprite = GetComponent<UI2DSprite> ();
        }
    }

    // 못찾는 조건
    protected abstract bool IsCanFind ();

    protected bool IsCanEnableSprite () {
        return b_canEnableSprite;
    }

    /// <summary>
    /// The sprite changes only if a renderer was found, but the collider lists and the flag are
    /// updated either way. Example: flag false gives the On sprite, Off colliders disabled, On
    /// colliders enabled, and the flag then becomes true.
    /// </summary>
    public virtual void Sprite_OnOff () {
        if ( b_canEnableSprite == false ) {
            if ( m_spriteRenderer != null ) {
                m_spriteRenderer.sprite = m_ObjSpriteOn;
            }

            else if ( m_UIsprite != null ) {
                m_UIsprite.sprite2D = m_ObjSpriteOn;
            }

            // Collider Off나 On을 둘다 갖고 있는 경우 Collider는 껐다 켜진다.
            for ( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
                m_ObjColliderOffList [ i ].enabled = false;
            }

            for ( int i = 0; i < m_ObjColliderOnList.Count; i++ ) {
                m_ObjColliderOnList [ i ].enabled = true;
            }
        }

        else {
            if ( m_spriteRenderer != null ) {
                m_spriteRenderer.sprite = m_ObjSpriteOff;
            }

            else if ( m_UIsprite != null ) {
                m_UIsprite.sprite2D = m_ObjSpriteOff;
            }

            for ( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
                m_ObjColliderOffList [ i ].enabled = true;
            }

            for ( int i = 0; i < m_ObjColliderOnList.Count; i++ ) {
                m_ObjColliderOnList [ i ].enabled = false;
            }
        }

        b_canEnableSprite = !b_canEnableSprite;
    }

    public void EnableSprite( bool b_enable ) {
        if ( m_spriteRenderer != null ) {
            m_spriteRenderer.enabled = b_enable;
        }

        else if ( m_UIsprite != null ) {
            m_UIsprite.enabled = b_enable;
        }
    }

    /// <summary>
    /// Only the Off collider list is touched here. The On list keeps whatever Sprite_OnOff last
    /// set.
    /// </summary>
    public void EnableCollider( bool b_enable ) {
        for ( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
            m_ObjColliderOffList [ i ].enabled = b_enable;
        }
    }

    /// <summary>
    /// True while the item can still be found. Find clears it and Reset_Item sets it again.
    /// </summary>
    private bool b_exist = true;

    public bool IsExist () {
        return b_exist;
    }

    // 습득
    public virtual void Find () {
        b_exist = false;
    }

    /// <summary>
    /// Restores an item that was found: it can be found again, its renderer is shown, and its Off
    /// colliders are enabled.
    /// </summary>
    public void Reset_Item() {
        b_exist = true;

        EnableSprite ( true );
        EnableCollider ( true );
    }

    protected void PlayEffectSound() {
    }

    void OnTriggerEnter2D( Collider2D _target ) {
        GameObject temp = _target.gameObject;
        if ( temp.CompareTag ( "Touch" ) ) {
            // Hits from the touch collider count only while TouchController reports an active
            // touch. Set_TouchEnd afterwards ends that touch, so one touch triggers one Find.
            if ( TouchController.GetInstance ().m_isTouching == true ) {

                Debug.Log ( this.gameObject.name );
                Find ();
                TouchController.GetInstance ().Set_TouchEnd ();
            }
        }
    }

}

public abstract class Obj_ExistHidedItem : Obj {
    [SerializeField]
    [Header ( "Hided Items" )]
    private Obj_Item[] hided_Obj_Items;

    protected bool IsExistHidedItem() {
        if ( hided_Obj_Items.Length > 0 ) {
            for ( int i = 0; i < hided_Obj_Items.Length; i++ ) {
                if ( hided_Obj_Items [ i ].IsExist () == true )
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if any hidden item is currently showing, whether or not it still exists.
    /// </summary>
    protected bool IsShowingHidedItem() {
        for ( int i = 0; i < hided_Obj_Items.Length; i++ ) {
            if ( hided_Obj_Items [ i ].IsShowing () == true )
                return true;
        }

        return false;
    }

    protected void ShowHidedItem( bool b_show ) {
        for ( int i = 0; i < hided_Obj_Items.Length; i++ ) {
            if ( hided_Obj_Items [ i ].IsExist () == true )
                hided_Obj_Items [ i ].Show ( b_show );
        }
    }

    /// <summary>
    /// Flips each existing item on its own, so items that start out of step stay out of step.
    /// </summary>
    protected void ShowHidedItem() {
        for ( int i = 0; i < hided_Obj_Items.Length; i++ ) {
            if ( hided_Obj_Items [ i ].IsExist () == true )
                hided_Obj_Items [ i ].Show ( !hided_Obj_Items [ i ].IsShowing () );
        }
    }

    /// <summary>
    /// The clear of b_exist in base.Find comes first. The hidden items are then all set to the
    /// opposite of "any is showing". Example: two existing items with one showing gives both
    /// hidden. Items already found are left alone.
    /// </summary>
    public override void Find() {
        base.Find ();

        if ( IsExistHidedItem () == true ) {
            // 숨겨진 아이템 반대되기
            ShowHidedItem ( !IsShowingHidedItem () );
        }
    }
}
