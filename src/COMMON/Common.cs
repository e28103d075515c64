/*
 * Holds game-wide state in one lazily created shared instance and builds the stage table from
 * stored key/value strings. Load_StageDataList must run first. It picks up the DataManager that
 * Load_StageData uses for every read and write. It then fills m_StageDataList with twenty entries:
 * chapter 1 stages 1 to 10, then chapter 2 stages 1 to 10. Each entry combines stored flags with
 * fixed per-stage rules, and some missing keys are written with defaults so later loads read what
 * the first load wrote. The Add_Achivement methods raise a stored counter up to a per-achievement
 * cap, going straight through DataManager.Shard.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace COMMON
{
    public class Common
    {
        public bool m_isPopupAni;
        public bool m_isPopupAni_TouchCheck;

        // 씬 이동 타입
        public eSceneType m_prevSceneType;
        public eSceneType m_CurSceneType;

        // 광고 삭제 타입
        public bool m_isNoAds;

        // 스테이지 선택시 챕터, 스테이지 숫자 있음
        public int m_SelectChapter;
        public int m_SelectStage;

        public bool m_IsGetSecretItem;

        // singleton
        private static Common instance = null;

        /// <summary>
        /// Filled only by Load_StageData, in load order, so chapter 1 stage i sits at index i-1 and
        /// chapter 2 stage i at index 9+i, as long as the list holds one load's worth of entries.
        /// </summary>
        public List<st_StageData> m_StageDataList = new List<st_StageData>();
        /// <summary>
        /// Null until Load_StageDataList runs. Load_StageData dereferences it without a check, so
        /// it must not be called before then.
        /// </summary>
        private DataManager m_DataManager;

        /// <summary>
        /// Shared buffer for building storage keys. Each key section empties it first, so no text
        /// carries over from the previous key.
        /// </summary>
        private StringBuilder m_Sb = new StringBuilder();


        public Common()
        {

        }


        /// <summary>
        /// Creates the instance on first access and returns the same one after that, until
        /// OnDestroy clears the static reference.
        /// </summary>
        public static Common Shared
        {
            get
            {
                if (instance == null)
                {
                    instance = new Common();
                }

                return instance;
            }
        }

        // 스토리지 스테이지 리스트 로드
        public void Load_StageDataList()
        {
            // Fetched here rather than in the constructor, so the DataManager is only looked up
            // when stage data is first loaded.
            if (m_DataManager == null)
            {
                m_DataManager = DataManager.Shard;
            }

            // 1챕터 10개 Load
            for (int i = 1; i <= 10; i++)
            {
                // The list is not cleared before these loops, so each call to Load_StageDataList
                // appends another 20 entries after any already present.
                Load_StageData(1, i);
            }

            // 2챕터 10개 Load
            for (int i = 1; i <= 10; i++)
            {
                Load_StageData(2, i);
            }
        }

        private void Load_StageData( int _chapter, int _index)
        {
            // Flags not set below keep their default of false, which is what a locked, box-less
            // stage ends up with.
            st_StageData data = new st_StageData();

            // 챕터, 스테이지 오픈 여부
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_UnlockStage_");
            m_Sb.Append(_index.ToString());
            // For chapter 2, index 3 the key is "Chapter_2_UnlockStage_3". Null means the key was
            // never stored.
            string _str1 = m_DataManager.Load_Data(m_Sb.ToString());
            if (_str1 == null)
            {
                // Only stage 1 of each chapter is unlocked and saved as "True" on first load.
                // Other stages with no key stay closed, and nothing is written for them.
                if (_index == 1)
                {
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.TrueString);
                    data.m_IsOpen = true;
                }
            }
            else
            {
                // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
                // whitespace allowed) and throws FormatException on any other stored text.
                data.m_IsOpen = bool.Parse(_str1);
            }

            // 챕터, 스테이지 클리어 여부
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_StageClearAni_");
            m_Sb.Append(_index.ToString());
            string _str2 = m_DataManager.Load_Data(m_Sb.ToString());
            // Clear state depends only on whether the key exists; its stored value is never read.
            if (_str2 == null)
            {
                data.m_IsClear = false;
            }
            else
            {
                data.m_IsClear = true;
            }

            // 특별 보상 스테이지 여부 체크
            if ((_chapter == 1 && (_index == 1 || _index == 3 || _index == 5 || _index == 9)) ||
                (_chapter == 2 && (_index == 1 || _index == 3 || _index == 6 || _index == 9)))
            {
                // The secret-reward stages are fixed in code, not stored: chapter 1 stages 1, 3,
                // 5, 9 and chapter 2 stages 1, 3, 6, 9.
                data.m_IsSecret = true;
            }
            else
            {
                data.m_IsSecret = false;
            }

            // 챕터, 스테이지 비밀 보물 획득 여부
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_Stage_");
            m_Sb.Append(_index.ToString());
            m_Sb.Append("_GetSecretItem");
            string _str3 = m_DataManager.Load_Data(m_Sb.ToString());
            // As with the clear flag, the presence of the key alone marks the secret item as
            // taken.
            if (_str3 == null)
            {
                data.m_IsGetSecret = false;
            }
            else
            {
                data.m_IsGetSecret = true;
            }

            // 챕터, 스테이지 보상 보물상자 여부
            m_Sb.Remove(0, m_Sb.Length);
            m_Sb.Append("Chapter_");
            m_Sb.Append(_chapter.ToString());
            m_Sb.Append("_Stage_");
            m_Sb.Append(_index.ToString());
            m_Sb.Append("_IsGetBox");
            string _str4 = m_DataManager.Load_Data(m_Sb.ToString());
            if (_str4 == null)
            {
                // On first load the box stages (chapter 1: 5, 6, 9, 10; chapter 2: 7, 8, 9, 10)
                // are saved as "True" and the rest as "False". After that, the stored value
                // decides, so a stage whose box was set to "False" stays that way on later loads.
                if ((_chapter == 1 && (_index == 5 || _index == 6 || _index == 9 || _index == 10)) ||
                    (_chapter == 2 && (_index == 7 || _index == 8 || _index == 9 || _index == 10)))
                {
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.TrueString);
                    data.m_IsBox = true;
                }
                else
                {
                    // m_IsBox is left false here. Only the stored default changes, so the next
                    // load takes the else branch.
                    m_DataManager.Save_Data(m_Sb.ToString(), bool.FalseString);
                }
            }
            else
            {
                data.m_IsBox = bool.Parse(_str4);
            }

            // Stamina is fixed per stage: stages 1 to 5 of either chapter cost 10, and stages 6 to
            // 10 cost 15. For example, chapter 2 stage 7 gets 15.
            if((_chapter == 1 && (_index == 1 || _index == 2 || _index == 3 || _index == 4 || _index == 5)) ||
                (_chapter == 2 && (_index == 1 || _index == 2 || _index == 3 || _index == 4 || _index == 5)))
            {
                data.m_Stamina = 10;
            }
            else
            {
                data.m_Stamina = 15;
            }
            
            m_StageDataList.Add(data);


            // Runs on every stage load, 20 times per Load_StageDataList call, but writes only when
            // the key is absent, so each chapter's last-played index starts at "1" once.
            if (m_DataManager.Load_Data("Chapter_1_LastPlayIndex") == null)
            {
                m_DataManager.Save_Data("Chapter_1_LastPlayIndex", "1");
            }

            if (m_DataManager.Load_Data("Chapter_2_LastPlayIndex") == null)
            {
                m_DataManager.Save_Data("Chapter_2_LastPlayIndex", "1");
            }
        }

        // 도전 과제 list 데이터 변경
        public void Add_Achivement_1()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_1_ClearCount_Cur");
            // The counter key must already exist. If Load_Data returns null, int.Parse(null)
            // throws ArgumentNullException, and non-numeric text throws FormatException.
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            // Clamps at 5, so a stored "5" becomes 6 and is saved back as "5". The methods below
            // repeat this pattern with caps of 10, 15, 20, 1, 10, 1, 4, 4 and 1.
            if( _clearCount > 5)
            {
                _clearCount = 5;
            }
            DataManager.Shard.Save_Data("Achivement_1_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_2()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_2_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 10)
            {
                _clearCount = 10;
            }
            DataManager.Shard.Save_Data("Achivement_2_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_3()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_3_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 15)
            {
                _clearCount = 15;
            }
            DataManager.Shard.Save_Data("Achivement_3_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_4()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_4_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 20)
            {
                _clearCount = 20;
            }
            DataManager.Shard.Save_Data("Achivement_4_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_5()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_5_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            // With a cap of 1 this behaves as a one-time flag. Any call saves "1" whether the
            // stored count was 0 or already 1.
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_5_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_6()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_6_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 10)
            {
                _clearCount = 10;
            }
            DataManager.Shard.Save_Data("Achivement_6_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_7()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_7_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_7_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_8()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_8_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            // Capped at 4: stored values 0 to 3 go up by one, and 4 stays 4.
            if (_clearCount > 4)
            {
                _clearCount = 4;
            }
            DataManager.Shard.Save_Data("Achivement_8_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_9()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_9_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 4)
            {
                _clearCount = 4;
            }
            DataManager.Shard.Save_Data("Achivement_9_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_10()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_10_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_10_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_11()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_11_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            // Same one-time cap as achievements 5, 7, 10, 12, 13 and 14. The first call sets it to
            // 1 and later calls leave it unchanged.
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_11_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_12()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_12_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_12_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_13()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_13_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_13_ClearCount_Cur", _clearCount.ToString());
        }

        public void Add_Achivement_14()
        {
            string _str = DataManager.Shard.Load_Data("Achivement_14_ClearCount_Cur");
            int _clearCount = int.Parse(_str);
            _clearCount += 1;
            if (_clearCount > 1)
            {
                _clearCount = 1;
            }
            DataManager.Shard.Save_Data("Achivement_14_ClearCount_Cur", _clearCount.ToString());
        }

        private void OnDestroy()
        {
            // Clears the static reference so the next Shared access builds a fresh instance with
            // an empty stage list and no DataManager.
            instance = null;
        }
    }
}
