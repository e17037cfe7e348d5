/*
 * Supplies a simulated multiplayer opponent: a random name, country code and icon, and the point
 * where its shot lands on the target. GetAiTargetPosition first picks a score for the shot, biased
 * by mybeforScore (set elsewhere) and by the play mode or death match. It then turns that score
 * into x and y near the 10 or 12 point centre, plus a mode-specific z. The chosen score is stored
 * in targetNo, which GetTargetNo reads afterwards, so the two are called in that order for each
 * shot.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

using Assets.Scripts.Common;

public class MultiAIManager : MonoBehaviour
{
	private static MultiAIManager _instance;

	public static MultiAIManager Instance
	{
		get 
		{
			if (null == _instance)
			{
				_instance = (MultiAIManager)FindObjectOfType(typeof(MultiAIManager));
				
				if (!_instance)
				{
					GameObject container = new GameObject();
					container.name = "MultiAIManager";
					_instance = (MultiAIManager)container.AddComponent(typeof(MultiAIManager));
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}	
    
    public bool isMultiAIStart;
    public int mybeforScore;
    public int multiAIWaitingTime                   = 15;           // AI 대기 시간

    /// <summary>
    /// These are the centres around which shots are placed; the x values default to 0 unless set
    /// elsewhere.
    /// </summary>
    public float ai_10PointTargetCenter_x;
    public float ai_10PointTargetCenter_y           = 1.425f;
    public float ai_12PointTargetCenter_x;
    public float ai_12PointTargetCenter_y           = 2.4f;

    public float ai_Multi_Easy_TargetCenter_z       = 14.99f;     // 멀티 Easy 타겟 위치
    public float ai_Multi_Normal_TargetCenter_z     = 20.28f;     // 멀티 Normal 타겟 위치
    public float ai_Multi_Hard_TargetCenter_z       = 29.99f;     // 멀티 Hard 타겟 위치

    /// <summary>
    /// A name that appears twice in this list is drawn twice as often as the others.
    /// </summary>
    private string[] aiPlayerNames                  =
    {
        "Sophia", "Aiden", "Emma", "Aiden", "Olivia", "Liam", "Ava", "Lucas", "Mia", "Noah", "Zoe", "Mason", "Lily",
        "Ethan", "Emily", "Caden", "Chloe", "Caden", "Logan", "Avery", "Jack", "Layla", "Luke", "Harper", "James",
        "Ella", "Jayce", "Amelia", "Caleb", "Riley", "Aria", "Carter", "Hailey", "Ryan", "Hannah", "Oliver", "Evelyn", "Daniel",
        "Adalyn", "Henry", "Ellie", "Owen", "Nora", "Dylan", "Grace", "Isaac", "Anna", "Wyatt", "Sarah", "Andrew", "Leah", "Josha",
        "Kylie", "Eli", "Mila", "Claire", "David", "Samuel", "Evan", "Gavin"
    };

    private string[] aiPlayerCountryCodes           =
    {
        "UN", "US"
    };
    public int targetNo;                            //타겟 번호
  
    //--------------------------------------------------------------------
    // 초기화
    //--------------------------------------------------------------------
    public void Initialize()
    {
        // Initialize also clears targetNo, while Reset below leaves it unchanged.
        isMultiAIStart  = false;
        mybeforScore    = 0;        

        targetNo        = 0;
    }

    //--------------------------------------------------------------------
    // 초기화
    //--------------------------------------------------------------------
    public void Reset()
    {
        isMultiAIStart  = false;
        mybeforScore    = 0;       
    }

    //--------------------------------------------------------------------
    // AI Player 타겟 위치
    //--------------------------------------------------------------------
    public Vector3 GetAiTargetPosition() 
    {
        Vector3 pos     = Vector3.zero;
        float x         = 0;
        float y         = 0;

        // Range(0, 2) on ints yields 0 or 1, so each sign is a coin flip. The signs are used only
        // for the 8 to 10 point offsets.
        bool isYPlus    = (UnityEngine.Random.Range(0, 2) == 0 ? false : true);
        bool isXPlus    = (UnityEngine.Random.Range(0, 2) == 0 ? false : true);
        int  multiplier = 0;

        // --------------------------------------
        // DeathMatch일때
        // --------------------------------------
        if(NetworkManager.Instance.isDeathMatch)
        {
            // 12점 중앙에서 왼쪽오른쪽 3cm, 위아래 5cm만 움직이자
            x = UnityEngine.Random.Range(ai_12PointTargetCenter_x - 0.03f, ai_12PointTargetCenter_x + 0.03f);
            y = UnityEngine.Random.Range(ai_12PointTargetCenter_y - 0.05f, ai_12PointTargetCenter_y + 0.05f);

            // Death match ignores mybeforScore and the play mode when choosing x and y, so the
            // shot always lands in the 12 point area.
            targetNo = 12;
        }
        // --------------------------------------
        // 기존 모드일때
        // --------------------------------------
        else
        {          
            // 랜덤으로 넘버 추출
            if(GameManager.Instance.gamePlayMode == GamePlayMode.Multi_1)
            {
                // 내 이전 점수가 8점 이상일 경우
                if(mybeforScore >= 8) targetNo = UnityEngine.Random.Range(8, mybeforScore + 1);
                else                    targetNo = UnityEngine.Random.Range(8, 11);
            }
            else
            {
                // 내 이전 점수가 10점 초과일 경우                
                if(mybeforScore > 10)   
                    targetNo = 12;                
                 // 내 이전 점수가 10점일 경우
                else if(mybeforScore == 10) 
                    targetNo = UnityEngine.Random.Range(10, 13);
                else                
                    targetNo = UnityEngine.Random.Range(8, 11);
            }

            // Int Range excludes its upper bound. In Multi_1, a previous score of 8 or more gives
            // 8 up to that score: 10 gives 8, 9 or 10, and 12 gives 8 to 12. A score below 8 gives
            // 8 to 10. Other modes give 12 above 10, 10 to 12 at exactly 10, and 8 to 10
            // otherwise. Scores of 11 and 12 both land in the 12 point area here.
            if(targetNo > 10)
            {
                if(GameManager.Instance.gamePlayMode == GamePlayMode.Multi_1)
                {
                    // 12점 중앙에서 왼쪽오른쪽 3cm, 위아래 5cm만 움직이자
                    x = UnityEngine.Random.Range(ai_12PointTargetCenter_x - 0.03f, ai_12PointTargetCenter_x + 0.03f);
                    y = UnityEngine.Random.Range(ai_12PointTargetCenter_y - 0.05f, ai_12PointTargetCenter_y + 0.05f);
                }
                else
                {                    
                    // 12점 중앙에서 왼쪽오른쪽 5cm, 위아래 7cm만 움직이자
                    x = UnityEngine.Random.Range(ai_12PointTargetCenter_x - 0.05f, ai_12PointTargetCenter_x + 0.05f);
                    y = UnityEngine.Random.Range(ai_12PointTargetCenter_y - 0.07f, ai_12PointTargetCenter_y + 0.07f);
                }
            }
            else
            {                               
                // Scores of 8 to 10 are placed on a diagonal from the 10 point centre, one step of
                // 0.03 in x and 0.05 in y for each point below 10. Example: targetNo 9 with
                // isXPlus true and isYPlus false gives x = centre + 0.03 and y = 1.425 - 0.05 =
                // 1.375 with the default centre.
                if(targetNo == 8)       multiplier  = 2;    // 8점일경우 
                else if(targetNo == 9)  multiplier  = 1;    // 9점일경우
                else                    multiplier  = 0;    // 10점일 경우

                if(isXPlus)  
                    x = ai_10PointTargetCenter_x + (0.03f * multiplier);
                else        
                    x = ai_10PointTargetCenter_x - (0.03f * multiplier);

                if(isYPlus)  
                    y = ai_10PointTargetCenter_y + (0.05f * multiplier);                    
                else        
                    y = ai_10PointTargetCenter_y - (0.05f * multiplier);
            }
        }

        // 소숫점 반올림
        pos.x = (float)System.Math.Round(x, 3);
        // Values are rounded to 3 decimals before the float cast, so 1.37549 becomes 1.375.
        pos.y = (float)System.Math.Round(y, 3);


        // Any mode other than Multi_1 or Multi_2 falls to the Hard z distance.
        if(GameManager.Instance.gamePlayMode == GamePlayMode.Multi_1)           pos.z = ai_Multi_Easy_TargetCenter_z;       //멀티 Easy 타겟 위치
        else if(GameManager.Instance.gamePlayMode == GamePlayMode.Multi_2)      pos.z = ai_Multi_Normal_TargetCenter_z;     //멀티 Normal 타겟 위치
        else                                                                    pos.z = ai_Multi_Hard_TargetCenter_z;       //멀티 Hard 타겟 위치

        return pos;
    }

    //--------------------------------------------------------------------
    // 타겟 번호
    //--------------------------------------------------------------------
    public int GetTargetNo()
    {
        // 11 is reported as 12, matching the 12 point area the shot was placed in. Call this after
        // GetAiTargetPosition, since targetNo keeps the last value it was given.
        if(targetNo == 11)
            return 12;
        else 
            return targetNo;
    }    

    //--------------------------------------------------------------------
    // 멀티 AI 이름
    //--------------------------------------------------------------------	
	public string GetAIPlaterName()
    {      
        // Int Range excludes the upper bound, so every index from 0 to Length - 1 can be drawn.
        return aiPlayerNames[UnityEngine.Random.Range(0, aiPlayerNames.Length)];        
    }

    //--------------------------------------------------------------------
    // 멀티 AI 국가
    //--------------------------------------------------------------------	
	public string GetAIPlaterCountryCode()
    {      
        // Same draw over the two country codes, each with even odds.
        return aiPlayerCountryCodes[UnityEngine.Random.Range(0, aiPlayerCountryCodes.Length)];        
    }

    //--------------------------------------------------------------------
    // 멀티 AI IconTexture (기존 이미지 사용)
    //--------------------------------------------------------------------	
	public Texture2D GetAIPlaterIcon()
    {      
        Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true);        
        // Picks icon_0 to icon_9 at random. The 'as' cast yields null if the loaded asset is not a
        // Texture2D.
        return Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/icon_" + UnityEngine.Random.Range(0, 10), FileType.prefab, true) as Texture2D;
    }
}
