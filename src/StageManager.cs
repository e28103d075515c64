/*
 * Builds the selected stage when its scene wakes. It saves the chosen stage as the chapter's
 * last-played index, and turns chapter and stage into a global stage number. It then instantiates
 * three resources named after that number: the stage, its popup UI, and its effect list. Popups
 * are wired to the stage by child order, and the effect list is handed to SoundManager. Finally it
 * sizes the camera rooms, using per-stage values or a four-room default.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Com.LuisPedroFonseca.ProCamera2D;

public class StageManager : MonoBehaviour
{
    public Transform m_UIRoot;

    public SoundManager m_SoundManager;
    public ProCamera2DRooms m_ProCamera2DRooms;

    public int m_MaxStage;
    public int m_CurStage;
    StringBuilder m_Sb = new StringBuilder();

    void Awake()
    {
        m_SoundManager = SoundManager.GetInstance();
        // Resets the secret-item flag for each new stage attempt.
        COMMON.Common.Shared.m_IsGetSecretItem = false;

        m_Sb.Remove(0, m_Sb.Length);
        m_Sb.Append("Chapter_");
        m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
        m_Sb.Append("_LastPlayIndex");
        // For example, chapter 2 gives the key "Chapter_2_LastPlayIndex", saved with the selected
        // stage as its value.
        DataManager.Shard.Save_Data(m_Sb.ToString(), COMMON.Common.Shared.m_SelectStage.ToString());

        // Chapters hold 10 stages each: chapter 2, stage 3 gives (2 - 1) * 10 + 3 = 13.
        m_CurStage = (COMMON.Common.Shared.m_SelectChapter - 1) * 10 + COMMON.Common.Shared.m_SelectStage;
        InGameManager.CurStage = m_CurStage;
        // Stages above m_MaxStage load no prefabs, but the camera rooms below are still set.
        if (m_CurStage <= m_MaxStage)
        {
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Prefab/Stage_");
            m_Sb.Append(m_CurStage);
            // For stage 13 this loads "Prefab/Stage_13"; the next two loads are "Prefab/S13_List"
            // and "Prefab/S13_SE_List".
            var _prefab = Instantiate(Resources.Load(m_Sb.ToString())) as GameObject;

            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Prefab/S");
            m_Sb.Append(m_CurStage);
            m_Sb.Append("_List");
            var _uiPrefab = Instantiate(Resources.Load(m_Sb.ToString()), m_UIRoot) as GameObject;

            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Prefab/S");
            m_Sb.Append(m_CurStage);
            m_Sb.Append("_SE_List");
            // The effect list is parented under the persistent SoundManager, which then replaces
            // and destroys the previous stage's list.
            var _SE_Prefab = Instantiate(Resources.Load(m_Sb.ToString()), m_SoundManager.transform) as GameObject;
            m_SoundManager.Set_StageSoundList(_SE_Prefab.GetComponent<StageSoundList>());

            var _inGameStage = _prefab.GetComponent<InGame_Stage>();

            // Popup i is the i-th child of the UI prefab, so reordering those children changes
            // which popup each index opens.
            for (int i = 0; i < _uiPrefab.transform.childCount; i++)
            {
                _inGameStage.Connet_Popup(i, _uiPrefab.transform.GetChild(i).GetComponent<UI_Popup_Base>());
            }
        }

        // Each Rect is (x, y, width, height). Rooms sit 35 units apart on x (0, 35, 70, 105), and
        // each branch overrides only the rooms whose size differs from the default.
        if (m_CurStage == 1)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 27.8f, 13f);
        }
        else if (m_CurStage == 2)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 24.35f, 11.9f);
        }
        else if (m_CurStage == 3)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 27f, 13f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 28f, 14f);
            m_ProCamera2DRooms.GetRoom("Room4").Dimensions = new Rect(105f, 0.55f, 17f, 9f);
        }
        else if (m_CurStage == 6)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 27f, 13.4f);
        }
        else if (m_CurStage == 7)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 28.34f, 13f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 27f, 13.5f);
            m_ProCamera2DRooms.GetRoom("Room4").Dimensions = new Rect(105f, 0.55f, 23f, 12f);
        }
        else if (m_CurStage == 12)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 32f, 20.2f);
        }
        else if (m_CurStage == 13)
        {
            m_ProCamera2DRooms.GetRoom("Room1").Dimensions = new Rect(0f, 0.55f, 32f, 17.3f);
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 32f, 16.7f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 32f, 20f);
        }
        else if (m_CurStage == 14)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 32f, 17f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 32f, 17.9f);
        }
        else if (m_CurStage == 15)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 32f, 16f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 32f, 17.2f);
        }
        else if (m_CurStage == 16)
        {
            m_ProCamera2DRooms.GetRoom("Room1").Dimensions = new Rect(0f, 0.55f, 32f, 16.2f);
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 25f, 12f);
        }
        else if (m_CurStage == 17)
        {
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 25f, 19.6f);
        }
        else if (m_CurStage == 20)
        {
            m_ProCamera2DRooms.GetRoom("Room1").Dimensions = new Rect(0f, 0.55f, 25f, 16.5f);
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 25f, 17.7f);
        }
        else
        {
            // Default for any other stage: four rooms of 32 by 14.78. Rooms that a branch above
            // does not set keep their existing dimensions.
            m_ProCamera2DRooms.GetRoom("Room1").Dimensions = new Rect(0f, 0.55f, 32f, 14.78f);
            m_ProCamera2DRooms.GetRoom("Room2").Dimensions = new Rect(35f, 0.55f, 32f, 14.78f);
            m_ProCamera2DRooms.GetRoom("Room3").Dimensions = new Rect(70f, 0.55f, 32f, 14.78f);
            m_ProCamera2DRooms.GetRoom("Room4").Dimensions = new Rect(105f, 0.55f, 32f, 14.78f);
        }
    }
}
