/*
 * Drives a lever that is pulled by tapping it. Find starts the pull animation on the Spine
 * skeleton and sets the shared m_isPopupAni flag, which also makes Find ignore further taps. 0.833
 * seconds later, UseLeverEnd checks whether the key, oil and gear objects are active and which
 * lever this is, by GameObject name. From that it picks an outcome: the lever stays stuck, the
 * room changes, or the stage is cleared. Each outcome clears the flag again, most of them through
 * delayed Invoke calls, and GameClear writes clear, unlock and secret-item records to local data
 * and the shared stage list before awarding achievements.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Spine;
using Spine.Unity;

public class S3_RailLever : Obj_ExistHidedItem
{
	#region 변수들
	[SerializeField]
	private SkeletonAnimation m_Rail_Lever;

	[SerializeField]
	private GameObject m_Oil_Full;

	[SerializeField]
	private GameObject m_Set_Gear;

	[SerializeField]
	private GameObject m_Set_Key;

	/// <summary>
	/// Reused for each save key built in GameClear, and emptied before every new key.
	/// </summary>
	private StringBuilder m_Sb = new StringBuilder();
	#endregion

	protected override bool IsCanFind()
	{
		return true;
	}

	public override void Find()
	{
		// Blocks a second pull while any popup animation runs; every branch of UseLeverEnd resets
		// the flag, most of them after a delay.
		if (COMMON.Common.Shared.m_isPopupAni)
			return;

		if (IsCanFind())
		{
			COMMON.Common.Shared.m_isPopupAni = true;

			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);

			if (this.gameObject.name.Equals("Rail_Lever_2"))
			{
				// Assigning another name first makes the next assignment a change from the current
				// value, so the pull plays again on repeated taps.
				m_Rail_Lever.AnimationName = "<None>";
				m_Rail_Lever.AnimationName = "ani_7_2";
			}
			else
			{
				m_Rail_Lever.AnimationName = "<None>";
				m_Rail_Lever.AnimationName = "ani_6_2";
			}

			// Invoke looks the method up by name, so UseLeverEnd must keep that name.
			Invoke("UseLeverEnd", 0.833f);
		}
	}

	private void UseLeverEnd()
	{
		// Without the key set, or without the oil, the pull only animates and unlocks input.
		if (m_Set_Key.activeSelf == true)
		{
			if (m_Oil_Full.activeSelf == false)
			{
				COMMON.Common.Shared.m_isPopupAni = false;
			}
			else if (m_Oil_Full.activeSelf == true)
			{
				// Rail_Lever_2 with the gear set stays stuck and resets after 0.5 seconds; without
				// the gear it moves to room 3. The other lever moves to room 4 with the gear, or
				// clears the stage after 3 seconds without it.
				if (this.gameObject.name.Equals("Rail_Lever_2"))
				{
					if (m_Set_Gear.activeSelf == true)
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_42_s23);

						// 움직이지 않는당..ㅠ..
						m_Rail_Lever.AnimationName = "ani_7_4";
						Invoke("DontMove", 0.5f);
					}
					else
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
						m_Rail_Lever.AnimationName = "ani_7_3";

						// SendMessage calls Set_Gimic on each script attached to the skeleton's
						// object.
						m_Rail_Lever.gameObject.SendMessage("Set_Gimic");
						Invoke("PrevRoom", 1f);
						Invoke("PrevRoomEnd", 2f);
					}
				}
				else
				{
					if (m_Set_Gear.activeSelf == true)
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
						m_Rail_Lever.AnimationName = "ani_6_4";

						m_Rail_Lever.gameObject.SendMessage("Set_Gimic");
						Invoke("SecretRoom", 1f);
						Invoke("SecretRoomEnd", 2f);
					}
					else
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
						m_Rail_Lever.AnimationName = "ani_6_3";

						// GameClear clears the input flag itself, so input stays locked for the
						// full 3 seconds.
						Invoke("GameClear", 3f);
					}
				}
			}
		}
		else
		{
			COMMON.Common.Shared.m_isPopupAni = false;
		}
	}

	private void SecretRoom()
	{
		// 아이템 구슬 사용 튜토리얼 클리어
		Hint_Controller.GetInstance().Set_HintClear(7);

		COMMON.Common.Shared.m_isPopupAni = false;
		ChangeRoom.Shared.Set_MoveNextRoom(4, true);
	}

	private void SecretRoomEnd()
	{
		m_Rail_Lever.AnimationName = "ani_6_1";
	}

	private void GameClear()
	{
		COMMON.Common.Shared.m_isPopupAni = false;

		InGameManager.GetInstance().Set_Spine_StageClear(false);

		// Example key: Chapter_2_StageClearAni_4 for chapter 2, stage 4.
		m_Sb.Remove(0, m_Sb.Length);
		m_Sb.Append("Chapter_");
		m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
		m_Sb.Append("_StageClearAni_");
		m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());

		// Each chapter owns ten consecutive entries of m_StageDataList; chapter 2, stage 4 gives
		// chapter = 10 and index 10 + 4 - 1 = 13.
		int chapter = (COMMON.Common.Shared.m_SelectChapter - 1) * 10;

		// 로컬 데이터에 클리어 여부 저장
		var state = DataManager.Shard.Load_Data(m_Sb.ToString());
		// 클리어를 처음 했다면
		if (state == null)
		{
			// 데이터 저장
			DataManager.Shard.Save_Data(m_Sb.ToString(), bool.FalseString);
			// 클리어 여부 저장
			COMMON.st_StageData nStageData = COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1];
			// Only the key's presence was tested, so this runs on the first clear alone. The entry
			// is read into a local, changed and written back, which keeps the change in the list
			// even if st_StageData is a value type.
			nStageData.m_IsClear = true;
			COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1] = nStageData;

			GameCenterManager.GetInstance().Clear_Achivement_Stage();

			GameCenterManager.GetInstance().Set_LeaderBoard_Score((long)(3000));                // 리더보드 점수 갱신
		}

		// 다음 스테이지
		int nextStage = COMMON.Common.Shared.m_SelectStage;

		// 1챕터 일 경우
		if (COMMON.Common.Shared.m_SelectChapter == 1)
		{
			// 비밀 스테이지가 아닐 경우
			if (COMMON.Common.Shared.m_SelectStage != 6 && COMMON.Common.Shared.m_SelectStage != 7 && COMMON.Common.Shared.m_SelectStage != 9 && COMMON.Common.Shared.m_SelectStage != 10)
			{
				// Stages 6, 7, 9 and 10 of chapter 1 keep nextStage equal to the current stage, so
				// the unlock below targets the cleared stage's own entry; any chapter other than 1
				// or 2 behaves the same way.
				nextStage = COMMON.Common.Shared.m_SelectStage + 1;
			}
		}
		// 2챕터 일 경우
		else if (COMMON.Common.Shared.m_SelectChapter == 2)
		{
			// 비밀 스테이지가 아닐 경우
			if (COMMON.Common.Shared.m_SelectStage != 7 && COMMON.Common.Shared.m_SelectStage != 8 && COMMON.Common.Shared.m_SelectStage != 9 && COMMON.Common.Shared.m_SelectStage != 10)
			{
				// Example: chapter 2, stage 4 gives nextStage 5, key Chapter_2_UnlockStage_5 and
				// list index 14.
				nextStage = COMMON.Common.Shared.m_SelectStage + 1;
			}
		}

		// 다음 스테이지가 10보다 작거나 같을때
		if (nextStage <= 10)
		{
			// 로컬 데이터에 다음 스테이지 해금 여부 저장
			m_Sb.Remove(0, m_Sb.Length);
			m_Sb.Append("Chapter_");
			m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
			m_Sb.Append("_UnlockStage_");
			m_Sb.Append(nextStage.ToString());

			var state2 = DataManager.Shard.Load_Data(m_Sb.ToString());
			// 이미 해금하지 않았다면
			if (state2 == null)
			{
				// 데이터 저장
				DataManager.Shard.Save_Data(m_Sb.ToString(), bool.TrueString);
				// 해금 여부 저장
				COMMON.st_StageData nStageData = COMMON.Common.Shared.m_StageDataList[chapter + nextStage - 1];
				nStageData.m_IsOpen = true;
				COMMON.Common.Shared.m_StageDataList[chapter + nextStage - 1] = nStageData;
			}
		}

		// 비밀을 발견 했을때
		if (COMMON.Common.Shared.m_IsGetSecretItem == true)
		{
			// 1챕터
			if (COMMON.Common.Shared.m_SelectChapter == 1)
			{
				// 1 or 3 or 5 or 9 스테이지에서만 저장
				if (COMMON.Common.Shared.m_SelectStage == 1 || COMMON.Common.Shared.m_SelectStage == 3 || COMMON.Common.Shared.m_SelectStage == 5 || COMMON.Common.Shared.m_SelectStage == 9)
				{
					// 로컬 데이터에 보너스 스테이지를 저장
					m_Sb.Remove(0, m_Sb.Length);
					// Written only for these stages. Unlike the clear and unlock records, it is
					// saved again on every clear made with the secret item.
					m_Sb.Append("Chapter_");
					m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
					m_Sb.Append("_Stage_");
					m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());
					m_Sb.Append("_GetSecretItem");

					DataManager.Shard.Save_Data(m_Sb.ToString(), bool.TrueString);

					// 비밀 아이템 획득 여부 저장
					COMMON.st_StageData nStageData = COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1];
					nStageData.m_IsGetSecret = true;
					COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1] = nStageData;

					// 은밀한 힌트
					COMMON.Common.Shared.Add_Achivement_7();

					// 어둠의 비밀
					COMMON.Common.Shared.Add_Achivement_8();
				}
			}
			// 2챕터
			else if (COMMON.Common.Shared.m_SelectChapter == 2)
			{
				// 1 or 3 or 6 or 9 스테이지에서만 저장
				if (COMMON.Common.Shared.m_SelectStage == 1 || COMMON.Common.Shared.m_SelectStage == 3 || COMMON.Common.Shared.m_SelectStage == 6 || COMMON.Common.Shared.m_SelectStage == 9)
				{
					// 로컬 데이터에 보너스 스테이지를 저장
					m_Sb.Remove(0, m_Sb.Length);
					m_Sb.Append("Chapter_");
					m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
					m_Sb.Append("_Stage_");
					m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());
					m_Sb.Append("_GetSecretItem");

					DataManager.Shard.Save_Data(m_Sb.ToString(), bool.TrueString);

					// 비밀 아이템 획득 여부 저장
					COMMON.st_StageData nStageData = COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1];
					nStageData.m_IsGetSecret = true;
					COMMON.Common.Shared.m_StageDataList[chapter + COMMON.Common.Shared.m_SelectStage - 1] = nStageData;

					// 은밀한 힌트
					COMMON.Common.Shared.Add_Achivement_7();

					// 서늘한 기운
					COMMON.Common.Shared.Add_Achivement_9();
				}
			}
		}

		// 첫 발걸음
		COMMON.Common.Shared.Add_Achivement_1();

		// 첫번째 성취
		COMMON.Common.Shared.Add_Achivement_2();

		// 나는 컬렉터!!
		COMMON.Common.Shared.Add_Achivement_3();

		// 수집가
		COMMON.Common.Shared.Add_Achivement_4();

        // Achievements 1 to 4 above are requested on every clear; this one is added only when the
        // remaining life count is at least UserData.hp.
        if (InGame_HpController.GetInstance().Get_LifeCount() >= UserData.hp)
        {
            COMMON.Common.Shared.Add_Achivement_14();
        }
	}

	private void DontMove()
	{
		// Ends the stuck outcome: input unlocks and the lever goes back to ani_7_1.
		COMMON.Common.Shared.m_isPopupAni = false;

		m_Rail_Lever.AnimationName = "ani_7_1";
	}

	private void PrevRoom()
	{
		COMMON.Common.Shared.m_isPopupAni = false;

		ChangeRoom.Shared.Set_MoveNextRoom(3, true);
	}

	private void PrevRoomEnd()
	{
		m_Rail_Lever.AnimationName = "ani_7_1";
	}
}
