using System.Collections.Generic;
using UnityEngine;

public class LoadingSceneUI : UI
{
	bool m_IsStart = false;	
	int m_iStep = 0;			// 현재 단계
	const int MAX_STEP = 10;	// 총 단계
	UILabel m_pRate;
	UISprite m_pGauge;

	public static LoadingSceneUI ins;

	/// <summary>
	/// Inits the contents.
	/// </summary>
	public override void Init()
	{
		ins = this;

		base.Init();

		m_pRate = Find.FindChildComponentLabel( gameObject, "Rate" );
		m_pGauge = Find.FindChildComponentSprite( gameObject, "Gauge" );
	}

	/// <summary>
	/// Resets the contents.
	/// </summary>
	public override void ResetContents()
	{		 
		m_IsStart = false;

		m_pGauge.fillAmount = 0.0f;
		m_pRate.text = "0%";
	}

	protected override void OnUpdate( float dt )
	{
		if(m_IsStart)
		{
			// 연속 Switch 를 고려한 동일한 코드는 일부러 전처리용으로 배치해 두었다.

			switch(m_iStep)
			{
			case 0:				
				break;
			case 1:
				{			
					define.eLanguage eLang = Preference.GetLanguage();
					string pDirName = define.GetDirectoryName( eLang );
					string path = "Text/Lang/" + pDirName;

					ConstellTable		pConstellTable		= m_pFW.GetSave( define.eSave.CONSTELLATION ) as ConstellTable;
					if(pConstellTable.GetCount() <= 0)
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "constell" ) as TextAsset;
							if( false == pConstellTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/constell)" );
						}
						else
						if( false == pConstellTable.ReadFromResources(path + "/constell")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/constell)" );}
					}

					RefriCapacityCoastTable			pRefriCapacityCoastTable	= m_pFW.GetSave( define.eSave.REFRI_CAPACITY_COAST ) as RefriCapacityCoastTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "refri_capacity_coast" ) as TextAsset;
						if( false == pRefriCapacityCoastTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/refri_capacity_coast)" );
					}
					else
					if( false == pRefriCapacityCoastTable.ReadFromResources(path + "/refri_capacity_coast")){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/refri_capacity_coast)" );}

					EquipItemTable					pEquipItemTable				= m_pFW.GetSave( define.eSave.EQUIP_ITEM ) as EquipItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "equip_item" ) as TextAsset;
						if( false == pEquipItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/equip_item)" );
					}
					else
					if( false == pEquipItemTable.ReadFromResources(path + "/equip_item")			){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/equip_item)" );}

					ContestTable					pContestTable				= m_pFW.GetSave( define.eSave.CONTEST ) as ContestTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "contest" ) as TextAsset;
						if( false == pContestTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/contest)" );
					}
					else
					if( false == pContestTable.ReadFromResources(path + "/contest")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/contest)" );}

					TutoDescTable					pTutoDescTable				= m_pFW.GetSave( define.eSave.TUTO_DESC ) as TutoDescTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "tuto_desc" ) as TextAsset;
						if( false == pTutoDescTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/tuto_desc)" );
					}
					else
					if( false == pTutoDescTable.ReadFromResources(path + "/tuto_desc")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/tuto_desc)" );}

					QuestTable						pQuestTable					= m_pFW.GetSave( define.eSave.QUEST ) as QuestTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "quest" ) as TextAsset;
						if( false == pQuestTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/quest)" );
					}
					else
					if( false == pQuestTable.ReadFromResources(path + "/quest")						){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/quest)" );}

					UseItemTable					pUseItemTable				= m_pFW.GetSave( define.eSave.USE_ITEM ) as UseItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "use_item" ) as TextAsset;
						if( false == pUseItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/use_item)" );
					}
					else
					if( false == pUseItemTable.ReadFromResources(path + "/use_item")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/use_item)" );}

					ShowoffBotTable					pShowoffBotTable			= m_pFW.GetSave( define.eSave.SHOWOFF_BOT ) as ShowoffBotTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "showoff_bot" ) as TextAsset;
						if( false == pShowoffBotTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/showoff_bot)" );
					}
					else
					if( false == pShowoffBotTable.ReadFromResources(path + "/showoff_bot")			){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/showoff_bot)" );}
				}
				break;
			case 2:
				{				
					define.eLanguage eLang = Preference.GetLanguage();
					string pDirName = define.GetDirectoryName( eLang );
					string path = "Text/Lang/" + pDirName;

					NeedTimeTable					pNeedTimeTable				= m_pFW.GetSave( define.eSave.NEEDTIME ) as NeedTimeTable;
					if(pNeedTimeTable.GetCount() <= 0)
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "needtime" ) as TextAsset;
							if( false == pNeedTimeTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/needtime)" );
						}
						else
						if( false == pNeedTimeTable.ReadFromResources(path + "/needtime")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/needtime)" );}
					}

					PropExpTable					pPropExpTable				= m_pFW.GetSave( define.eSave.PROP_EXP ) as PropExpTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "prop_exp" ) as TextAsset;
						if( false == pPropExpTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop_exp)" );
					}
					else
					if( false == pPropExpTable.ReadFromResources(path + "/prop_exp")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop_exp)" );}

					ShopGranulationItemTable		pShopGranulationItemTable	= m_pFW.GetSave( define.eSave.SHOP_GRANULATION_ITEM ) as ShopGranulationItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "shop_granulation_item" ) as TextAsset;
						if( false == pShopGranulationItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_granulation_item)" );
					}
					else
					if( false == pShopGranulationItemTable.ReadFromResources(path + "/shop_granulation_item")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_granulation_item)" );}


					ShopFoodStuffItemTable			pShopFoodStuffItemTable		= m_pFW.GetSave( define.eSave.SHOP_FOODSTUFF_ITEM ) as ShopFoodStuffItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "shop_foodstuff_item" ) as TextAsset;
						if( false == pShopFoodStuffItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_foodstuff_item)" );
					}
					else
					if( false == pShopFoodStuffItemTable.ReadFromResources(path + "/shop_foodstuff_item")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_foodstuff_item)" );}

					ShopEquipItemTable				pShopEquipItemTable			= m_pFW.GetSave( define.eSave.SHOP_EQUIP_ITEM ) as ShopEquipItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "shop_equip_item" ) as TextAsset;
						if( false == pShopEquipItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_equip_item)" );
					}
					else
					if( false == pShopEquipItemTable.ReadFromResources(path + "/shop_equip_item")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/shop_equip_item)" );}

					LevelupTable					pLevelupTable				= m_pFW.GetSave( define.eSave.LEVELUP ) as LevelupTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "levelup" ) as TextAsset;
						if( false == pLevelupTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/levelup)" );
					}
					else
					if( false == pLevelupTable.ReadFromResources(path + "/levelup")					){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/levelup)" );}
					
					LevelupDescTable				pLevelupDescTable			= m_pFW.GetSave( define.eSave.LEVELUP_DESC ) as LevelupDescTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "levelup_desc" ) as TextAsset;
						if( false == pLevelupDescTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/levelup_desc)" );
					}
					else
					if( false == pLevelupDescTable.ReadFromResources(path + "/levelup_desc")		){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/levelup_desc)" );}
					
					EmblemTable						pEmblemTable				= m_pFW.GetSave( define.eSave.EMBLEM ) as EmblemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "emblem" ) as TextAsset;
						if( false == pEmblemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/emblem)" );
					}
					else
					if( false == pEmblemTable.ReadFromResources(path + "/emblem")						){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/emblem)" );}
				}
				break;
			case 3:
				{
					define.eLanguage eLang = Preference.GetLanguage();
					string pDirName = define.GetDirectoryName( eLang );
					string path = "Text/Lang/" + pDirName;

					ItemTable pItemTable = m_pFW.GetSave( define.eSave.ITEM ) as ItemTable;
					if(pItemTable.GetCount() <= 0)
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "item" ) as TextAsset;
							if( false == pItemTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/item)" );
						}
						else
						if( false == pItemTable.ReadFromResources(path + "/item")						){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/item)" );}
					}

					GranulationItemTable			pGranulationItemTable		= m_pFW.GetSave( define.eSave.GRANULATION_ITEM ) as GranulationItemTable;
					if(pGranulationItemTable.GetCount() <= 0)
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "granulation_item" ) as TextAsset;
							if( false == pGranulationItemTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/granulation_item)" );
						}
						else
						if( false == pGranulationItemTable.ReadFromResources(path + "/granulation_item")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/granulation_item)" );}
					}

					PropSlotCoastTable					pPropSlotCoastTable			= m_pFW.GetSave( define.eSave.PROP_SLOT_COAST ) as PropSlotCoastTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "prop_slot_coast" ) as TextAsset;
						if( false == pPropSlotCoastTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop_slot_coast)" );
					}
					else
					if( false == pPropSlotCoastTable.ReadFromResources(path + "/prop_slot_coast")		){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop_slot_coast)" );}

					CookRecipeTable					pCookRecipeTable			= m_pFW.GetSave( define.eSave.COOK_RECIPE ) as CookRecipeTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "cook_recipe" ) as TextAsset;
						if( false == pCookRecipeTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/cook_recipe)" );
					}
					else
					if( false == pCookRecipeTable.ReadFromResources(path + "/cook_recipe")			){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/cook_recipe)" );}

					ToyItemTable					pToyItemTable				= m_pFW.GetSave( define.eSave.TOY_ITEM ) as ToyItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "toy_item" ) as TextAsset;
						if( false == pToyItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/toy_item)" );
					}
					else
					if( false == pToyItemTable.ReadFromResources(path + "/toy_item")					){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/toy_item)" );}
					
					CookItemTable					pCookItemTable				= m_pFW.GetSave( define.eSave.COOK_ITEM ) as CookItemTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "cook_item" ) as TextAsset;
						if( false == pCookItemTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/cook_item)" );
					}
					else
					if( false == pCookItemTable.ReadFromResources(path + "/cook_item")				){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/cook_item)" );}
					
					QuizTable						pQuizTable					= m_pFW.GetSave( define.eSave.QUIZ ) as QuizTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "quiz" ) as TextAsset;
						if( false == pQuizTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/quiz)" );
					}
					else
					if( false == pQuizTable.ReadFromResources(path + "/quiz")						){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/quiz)" );}

					ContestRewardTable				pContestRewardTable			= m_pFW.GetSave( define.eSave.CONTEST_REWARD ) as ContestRewardTable;
					if( m_pFW.m_PatchMode )
					{
						AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
						TextAsset pTextAsset = pAssetBundle.LoadAsset( "contest_reward" ) as TextAsset;
						if( false == pContestRewardTable.ReadFromText( pTextAsset.text ) )
							Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/contest_reward)" );
					}
					else
					if( false == pContestRewardTable.ReadFromResources(path + "/contest_reward")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/contest_reward)" );}

				}
				break;
			case 4:
				{
					define.eLanguage eLang = Preference.GetLanguage();
					string pDirName = define.GetDirectoryName( eLang );
					string path = "Text/Lang/" + pDirName;

					ExpTable		pExpTable		= m_pFW.GetSave( define.eSave.EXP ) as ExpTable;
					if( pExpTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "exp" ) as TextAsset;
							if( false == pExpTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/exp)" );
						}
						else
						{
							if( false == pExpTable.ReadFromResources(path + "/exp")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/exp)" );}
						}
					}

					PropTable		pPropTable		= m_pFW.GetSave( define.eSave.PROP ) as PropTable;
					if( pPropTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "prop" ) as TextAsset;
							if( false == pPropTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop)" );
						}
						else
						{
							if( false == pPropTable.ReadFromResources(path + "/prop") ){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/prop)" );}
						}
					}

					WashItemTable	pWashItemTable	= m_pFW.GetSave( define.eSave.WASH_ITEM ) as WashItemTable;
					if( pWashItemTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "wash_item" ) as TextAsset;
							if( false == pWashItemTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/wash_item)" );
						}
						else
						{
							if( false == pWashItemTable.ReadFromResources(path + "/wash_item") ){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/wash_item)" );}
						}
					}

					WashItemTable	pWashItemTable2	= m_pFW.GetSave( define.eSave.WASH_ITEM2 ) as WashItemTable;
					if( pWashItemTable2.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "wash_item2" ) as TextAsset;
							if( false == pWashItemTable2.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/wash_item2)" );
						}
						else
						{
							if( false == pWashItemTable2.ReadFromResources(path + "/wash_item2") ){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/wash_item2)" );}
						}
					}

					GranulationSceneTable	pGranulationSceneTable	= m_pFW.GetSave( define.eSave.GRANULATION_SCENE ) as GranulationSceneTable;
					if( pGranulationSceneTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "granulation_scene" ) as TextAsset;
							if( false == pGranulationSceneTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/granulation_scene)" );
						}
						else
						{
							if( false == pGranulationSceneTable.ReadFromResources(path + "/granulation_scene") ){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/granulation_scene)" );}
						}
					}

					PlayRoomDecoItemTable	pPlayRoomDecoItemTable	= m_pFW.GetSave( define.eSave.PLAYROOM_DECO_ITEM ) as PlayRoomDecoItemTable;
					if( pPlayRoomDecoItemTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "playroom_deco_item" ) as TextAsset;
							if( false == pPlayRoomDecoItemTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/playroom_deco_item)" );
						}
						else
						{
							if( false == pPlayRoomDecoItemTable.ReadFromResources(path + "/playroom_deco_item") ){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/playroom_deco_item)" );}
						}
					}

					SchoolBattleRewardTable	pSchoolBattleRewardTable	= m_pFW.GetSave( define.eSave.SCHOOL_BATTLE_REWARD ) as SchoolBattleRewardTable;
					if( pSchoolBattleRewardTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "school_battle_reward" ) as TextAsset;
							if( false == pSchoolBattleRewardTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/school_battle_reward)" );
						}
						else
						{
							if( false == pSchoolBattleRewardTable.ReadFromResources(path + "/school_battle_reward")	){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/school_battle_reward)" );}
						}
					}

					GraduateTable			pGraduateTable			= m_pFW.GetSave( define.eSave.GRADUATE ) as GraduateTable;
					if( pGraduateTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "graduate" ) as TextAsset;
							if( false == pGraduateTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/graduate)" );
						}
						else
						{
							if( false == pGraduateTable.ReadFromResources(path + "/graduate")			){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/graduate)" );}
						}
					}

					RunnerInfoTable pRunnerInfoTable = m_pFW.GetSave( define.eSave.RUNNER_INFO ) as RunnerInfoTable;
					if( pRunnerInfoTable.GetCount() <= 0 )
					{
						if( m_pFW.m_PatchMode )
						{
							AssetBundle pAssetBundle = m_pFW.GetAssetBundle( "Lang" );
							TextAsset pTextAsset = pAssetBundle.LoadAsset( "RunnerInfo" ) as TextAsset;
							if( false == pRunnerInfoTable.ReadFromText( pTextAsset.text ) )
								Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/RunnerInfo)" );
						}
						else
						{
							if( false == pRunnerInfoTable.ReadFromResources(path + "/RunnerInfo")			){Debug.LogError( "if(!pTable.ReadFromResources(Lang/pDirName/RunnerInfo)" );}
						}
					}
				}
				break;
			case 5:
				m_pFW.LoadRooms();
				m_pFW.VisibleRooms( false );
				break;
			case 6:
				m_pFW.LoadIconAtlas();
				m_pFW.LoadAttendanceAtlas();
				break;
			case 7:
				{
					// UI 메모리 로딩 완료까지 대기.
					while(true)
					{
						if( false == UiMgr.ins.GetIsLoading() )
						{
							break;
						}
					}
					Debug.Log( "UI Loading Complete" );
				}
				break;
			case 8:
				break;
			case 9:
				break;
			default:
				break;
			}

			++m_iStep;
			if(MAX_STEP <= m_iStep)
				m_iStep = MAX_STEP;

			float fRate = 1.0f * m_iStep / 10.0f;
			int iRate = (int)(100 * fRate);
			m_pRate.text = iRate.ToString() + "%";
			m_pGauge.fillAmount = fRate;

			if(MAX_STEP <= m_iStep)
			{
				m_IsStart = false;
				Debug.Log( "Game data loading end..." );
				Debug.Log( "Start game data recv from server.." );
				
				WebCheckNetwork webCheckNet = m_pFW.GetCheckNet();
				webCheckNet.SetRecvCallback( new WebCheckNetwork.OnRecvCallback(OnRecvCallackFromCheckServer) );
				webCheckNet.SetErrorCallback( new WebCheckNetwork.OnErrorCallback(OnErrorCallackFromCheckServer) );
				webCheckNet.SendServerStateCheck();
			}
		}
	}

    public override void UpdateContents()
    {
        base.UpdateContents();
    }

	private class CheckResult
	{
		public string	start_time;
		public string	end_time;		
		public string	server_state;
	}
	
	void ReadElement( System.Xml.XmlTextReader xr, CheckResult pRes )
	{
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
			case System.Xml.XmlNodeType.Element:
				{
					if(xr.Name.CompareTo( "_startTime" ) == 0)
						pRes.start_time = ReadText( xr );
					
					else if(0 == xr.Name.CompareTo( "_endTime" ) )
						pRes.end_time = ReadText( xr );

					else if(0 == xr.Name.CompareTo( "_serverStatus" ) )
						pRes.server_state = ReadText( xr );
				}
				break;
			case System.Xml.XmlNodeType.EndElement:
				if( xr.Name.CompareTo( "Response" ) == 0 )
					return;
				break;
			}
		}
	}

	string ReadText(System.Xml.XmlTextReader xr)
	{
		if( xr.IsEmptyElement )
			return string.Empty;
		while( xr.Read() )
		{
			System.Xml.XmlNodeType type = xr.NodeType;

			if(type == System.Xml.XmlNodeType.EndElement)
				return string.Empty;
			if(type != System.Xml.XmlNodeType.Text)
				continue;
		
			return xr.Value;
		}
		
		return string.Empty;
	}

	public void OnRecvCallackFromCheckServer( PacketReader pReader )
	{
		CheckResult res = new CheckResult();
		string strXml = pReader.ReadString( pReader.GetPacketSize() );
		Debug.Log( "Respone- "+strXml );

		System.Xml.XmlTextReader XmlReader = new System.Xml.XmlTextReader( new System.IO.StringReader(strXml) );
		XmlReader.XmlResolver = null;
		while (XmlReader.Read())
		{
			System.Xml.XmlNodeType type = XmlReader.NodeType;

			if(type != System.Xml.XmlNodeType.Element)
				continue;
		
			if(0 == XmlReader.Name.CompareTo("Response"))
				ReadElement(XmlReader, res);
		}
		XmlReader.Close();

		Debug.Log( "_startTime- "+res.start_time );
		Debug.Log( "_endTime- "+res.end_time );		
		Debug.Log( "_serverStatus- "+res.server_state );
		
		// 서버 점검 상태
		if(0 == res.server_state.CompareTo( "on") )
		{			
			WebNetExtend kWebNet = m_pFW.GetWebNet();
			req_version_check_u_s jsonObj = req_version_check_u_s.GetInstance();
			kWebNet.Send_req_version_check_u_s( jsonObj );
			UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
		}
		else
		{
			Text pText = m_pFW.GetText();
			string strTime = string.Empty;
			
			string date_start = res.start_time.Substring(0, res.start_time.IndexOf(" "));
			string time_start = res.start_time.Substring(res.start_time.IndexOf(" ")+1);
			
			List<string> dateList_start = new List<string>();
			Func.GetTokens( date_start, "-", dateList_start );
			strTime = dateList_start[1] + pText.m_Text.MONTH + dateList_start[2] + pText.m_Text.DAY + " ";
			
			List<string> timeList_start = new List<string>();
			Func.GetTokens( time_start, ":", timeList_start );
			strTime = strTime + timeList_start[0] + pText.m_Text.HOUR2 + timeList_start[1] + pText.m_Text.MINUTE;
				
			string strTime2 = string.Empty;
				
			string date_end = res.end_time.Substring(0, res.end_time.IndexOf(" "));
			string time_end = res.end_time.Substring(res.end_time.IndexOf(" ")+1);
				
			List<string> dateList_end = new List<string>();
			Func.GetTokens( date_end, "-", dateList_end );
			strTime2 = dateList_end[1] + pText.m_Text.MONTH + dateList_end[2] + pText.m_Text.DAY + " ";
				
			List<string> timeList_end = new List<string>();
			Func.GetTokens( time_end, ":", timeList_end );
			strTime2 = strTime2 + timeList_end[0] + pText.m_Text.HOUR2 + timeList_end[1] + pText.m_Text.MINUTE;

			string strMsg = pText.GetParamString( pText.m_Text.SERVER_CHECK_MSG, strTime, strTime2 );

			m_pFW.PopServerCheckMsgBox( strMsg, delegate {
				Application.Quit();
			});
		}
	}

	public void OnErrorCallackFromCheckServer( WebCheckNetwork.eNetError err)
	{
		Debug.Log( "OnError() err- "+err );		
		if(WebCheckNetwork.eNetError.SERVER_OFF == err )
		{
			#if UNITY_ANDROID
			m_pFW.PopMsgBox( m_pFW.m_Text.m_Text.NETWORK_DIE, MsgBoxUI.eBtnType.OK, delegate {
				Application.Quit();
			});
			#endif
		}
	}

 	public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
	{
		if( (byte)define.eGroup.GAME == bGroup )
		{
			switch( bMsg )
			{
			case prot.ru.common.PROT_RES_VERSION_CHECK:
				{
					UiMgr.ins.SetVisible( eUI.NetWaitUI, false );
					
					res_version_check_s_u obj = pRes as res_version_check_s_u;
					if( define.eResult.FAIL == obj.m_eRes )
					{
						// do nothing.
					}
					else
					{
						if( obj.m_iVersion > 80 )
						{
							// 서버 점검 정보 받지 않음. 점검중이거나 + 버전 틀림.. 일치 이브로 이상한 버전 설치.
							// 버전 틀림 팝업
							
							Text pText = m_pFW.GetText();
							m_pFW.PopMsgBox( pText.m_Text.DEFERENCE_VERSION, MsgBoxUI.eBtnType.OK, delegate {
							
								Application.OpenURL( "market://details?id=com.mylittlebaby.apk" );
								Application.Quit();
							});
						}
						else if( obj.m_iVersion < 80 )
						{
							// 클라 버전 오래됨, 서버 점검 정보 받지 않은 상태 .. 업뎃 후에 실행.
							
							Text pText = m_pFW.GetText();
							m_pFW.PopMsgBox( pText.m_Text.REPAIR_SERVER, MsgBoxUI.eBtnType.OK, delegate {
								Application.Quit();
							});
						}
						else if( obj.m_iVersion == 80 )
						{
							// 버전 체크 끝, 자동 로그인
							bool isRestarted = m_pFW.IsRestarted();
							if (isRestarted)
							{
								Debug.Log("Restarted Application");
							}

							// 로컬에 내 정보가 있는지 확인.
							string account = Preference.GetAccountId();
							string password = Preference.GetAccountPw();

							if( true == TitleSceneUI.ins.GetIsGuest() )
							{
								// 게스트가 선택됨
								
								// 게스트와 지메일 계정이 둘다 없음. 새로 게스트 게임 데이터 받기
								WebNetExtend kWebNet = m_pFW.GetWebNet();
								req_create_random_account_u_s jsonObj = req_create_random_account_u_s.GetInstance();
								kWebNet.Send_req_create_random_account_u_s( jsonObj );
								
								Framework.ins.m_GuestLogin = true;
							}
							else
							{
								if( false == Framework.ins.m_GuestLogin )
								{									
									// 지메일 계정 있음
									WebNetExtend kWebNet = m_pFW.GetWebNet();
									
									PlayCenter playCenter = m_pFW.GetPlayCenter();
									string pActiveGmail = playCenter.GetId();
									if( null == pActiveGmail )
									{
										// 사용 가능한 메일 계정이 존재하지 않습니다.
										if( Application.platform == RuntimePlatform.IPhonePlayer )
										{
											TitleSceneUI.ins.OnClickLoginButton();
										}

										Text pText = m_pFW.GetText();
										m_pFW.PopMsgBox( pText.m_Text.NOT_EXIST_EMAIL_ACCOUNT, MsgBoxUI.eBtnType.OK, delegate {
											Application.Quit();
										});

										return;
									}

									string password2 = Func.GetScretPasswordFrom(pActiveGmail);
									
									req_google_account_certify_u_s jsonObj = req_google_account_certify_u_s.GetInstance();
									jsonObj.m_pAccount = pActiveGmail;
									jsonObj.m_pPassword = password2;
									kWebNet.Send_req_google_account_certify_u_s(jsonObj);
								}
								else if( true == Framework.ins.m_GuestLogin )
								{
									// 게스트 계정 있음. 계정으로 데이터 요청
									WebNetExtend kWebNet = m_pFW.GetWebNet();
									req_game_data_u_s jsonObj = req_game_data_u_s.GetInstance();
									jsonObj.m_pAccount = account;
									jsonObj.m_pPassword = password;
									kWebNet.Send_req_game_data_u_s(jsonObj);
								}
							}							
						}
					}
				}
				break;
			case prot.ru.account.PROT_RES_RANDOM_ACCOUNT:
				{
					res_create_random_account_s_u obj = pRes as res_create_random_account_s_u;
					if( define.eResult.FAIL == obj.m_eRes )
					{
					}
					else
					{
						// 랜덤 게스트 계정 얻음
						Preference.SetAccountId( obj.m_pAccount );
						Preference.SetAccountPw( obj.m_pPassword );
						
						// 게임 데이터 얻기
						WebNetExtend kWebNet = m_pFW.GetWebNet();
						req_game_data_u_s jsonObj = req_game_data_u_s.GetInstance();
						jsonObj.m_pAccount = obj.m_pAccount;
						jsonObj.m_pPassword = obj.m_pPassword;
						kWebNet.Send_req_game_data_u_s(jsonObj);
						
						Debug.Log( "게스트 정보 저장" );						
						FileIOMgr.ins.WriteData( obj.m_pAccount+","+obj.m_pPassword );
					}
				}
				break;
			case prot.ru.game.PROT_RES_GAME_DATA:
				{
					res_game_data_s_u p = pRes as res_game_data_s_u;
					if( define.eResult.FAIL == p.m_eRes )
					{
					}
					else
					{
						bool bPush = Preference.IsEnableGCM();
						Debug.Log("Push Popup : " + bPush);
						if( bPush )
						{
							GCM gcm = m_pFW.GetGCM();
							gcm.Init( Preference.GetAccountId() );
							
							IgaworksMgr.EnableService(bPush);
						}
						else
						{
							GCM gcm = m_pFW.GetGCM();
							gcm.SetDiable();
							
							IgaworksMgr.EnableService(bPush);
						}
						WebNetExtend kWebNet = m_pFW.GetWebNet();
						req_showoff_info_u_s jsonObj = req_showoff_info_u_s.GetInstance();
						jsonObj.m_pAccount = Preference.GetAccountId();
						jsonObj.m_pPassword = Preference.GetAccountPw();
						kWebNet.Send_req_showoff_info_u_s( jsonObj );

						UiMgr.ins.SetVisible( eUI.NetWaitUI, true );

						// 순서 대로 선물 리스트 <-> 아이템 리스트 <-> 퀘스트 리스트 를 요청한다.
						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_gift_list_u_s jsonObj2 = req_gift_list_u_s.GetInstance();
							jsonObj2.m_pAccount = Preference.GetAccountId();
							jsonObj2.m_pPassword = Preference.GetAccountPw();
							jsonObj2.m_iOffset = 0;
							kWebNet2.Send_req_gift_list_u_s( jsonObj2 );
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});
						
						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_inven_u_s jsonObj2 = req_inven_u_s.GetInstance();
							jsonObj2.m_pAccount = Preference.GetAccountId();
							jsonObj2.m_pPassword = Preference.GetAccountPw();
							jsonObj2.m_iOffset = 0;
							kWebNet2.Send_req_inven_u_s(jsonObj2);
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});

						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_quest_list_u_s jsonObj2 = req_quest_list_u_s.GetInstance();
							jsonObj2.m_pAccount = Preference.GetAccountId();
							jsonObj2.m_pPassword = Preference.GetAccountPw();
							jsonObj2.m_iOffset = 0;
							kWebNet2.Send_req_quest_list_u_s(jsonObj2);
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});
						
						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_item_cooltime_u_s jsonObj2 = req_item_cooltime_u_s.GetInstance();
							jsonObj2.m_pAccount = Preference.GetAccountId();
							jsonObj2.m_pPassword = Preference.GetAccountPw();
							jsonObj2.m_iOffset = 0;
							kWebNet2.Send_req_item_cooltime_u_s(jsonObj2);
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});

						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_Naver_account_interlock_u_s jsonObj2 = req_Naver_account_interlock_u_s.GetInstance();
							jsonObj2.m_pAccount = Preference.GetAccountId();
							jsonObj2.m_pPassword = Preference.GetAccountPw();
							jsonObj2.m_pNaverID = "test";
							jsonObj2.m_pKey = "test";
							jsonObj2.m_iFlag = 5;
							jsonObj2.m_iOffset = 5;
							kWebNet2.Send_req_Naver_account_interlock_u_s(jsonObj2);
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});
						
						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_rungame_event_date_u_s jsonObj2 = req_rungame_event_date_u_s.GetInstance();
							kWebNet2.Send_req_rungame_event_date_u_s( jsonObj2 );
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});
						
						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{
							
							WebNetExtend kWebNet2 = m_pFW.GetWebNet();
							req_apple_btn_show_u_s jsonObj2 = req_apple_btn_show_u_s.GetInstance();
							jsonObj2.m_iFlatform = 1;
							kWebNet2.Send_req_apple_btn_show_u_s( jsonObj2 );
							UiMgr.ins.SetVisible( eUI.NetWaitUI, true );
						});

						m_pFW.GetDelaySequence().Add( 6, 0.5f, null, null, delegate{

							SetVisible( false );

							// 베이비 스타트
							if( 0 == p.m_bIsNeedBabyCreate ) // 유무
							{
								// OK
								QuestPreference.CreateStateQuestKey();
								
								User pUser = m_pFW.GetMy();
								
								BabyProfile pBabyProfile = pUser.GetBabyProfile();
								int lv = pUser.GetLv();
								m_pFW.LoadBaby( pBabyProfile.m_eSex, lv, pBabyProfile.m_iEquipCostume );
								
								m_pFW.VisibleBaby(false); // 설정 최적화

								DelaySequence seqQuest = m_pFW.GetDelaySequence();

								// 페이드
								seqQuest.Add( 0, 0.5f, delegate {
									
									FadeUI pFadeUI = UiMgr.ins.Get(eUI.FadeUI) as FadeUI;
									pFadeUI.StartFade( 1.0f, null );	// FadeUI 에 UpdateContents가 꼭 필요함
									pFadeUI.UpdateContents();
									pFadeUI.SetVisible(true);
									
								}, null, delegate {

									// 라이빙 룸 활성화
									UI ui = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
									ui.UpdateContents();
									ui.SetVisible(true);
								});

								// 페이드 언더 베이비 노드 활성화
								seqQuest.Add( 0, 3.5f, delegate {
									
									Animation pAni = m_pFW.GetBaby().GetContainer().GetComponent<Animation>();
									pAni.enabled = false;
									pAni.enabled = true;
									
									m_pFW.PlayLoopAni( define.eAni.DANCE_0, true, 3.5f );
									m_pFW.PlayLoopSequenceAni( define.eAni.IDLE_0 );
									
								}, delegate(float fAccumSec, float fLimitSec) {
									
								}, delegate {
									
									UiMgr.ins.SetVisible( eUI.FadeUI, false );

									if ( pUser.GetTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP || pUser.GetTutoStep() == 0)
									{
										UI ui = UiMgr.ins.Get(eUI.NoticeUI);
										ui.UpdateContents();
										ui.SetVisible(true);
									}
								});
							}
							else
							{
								QuestTable pQuestTable	= m_pFW.GetSave( define.eSave.QUEST )	as QuestTable;
								QuestPreference.RemoveQuestKeys(pQuestTable);
								QuestPreference.CreateStateQuestKey();
								// id 변경시 짝꿍 조각도 초기화해준다. BabyCreate 씬에서 짝꿍 설정하니까 지워줌
								Preference.ClearLinkedSlotItem();
								Preference.ClearLinkedToySlotItem();
									
								// 베이비 생성
								BabyCreateSceneUI ui 	= UiMgr.ins.Get(eUI.BabyCreateSceneUI) as BabyCreateSceneUI;
								ui.ResetContents();
								ui.UpdateContents();
								ui.SetVisible(true);
							}
						});

						UI pSlotUI = UiMgr.ins.Get(eUI.LeftSlotUI);
						Func.ChangeLayer( pSlotUI.gameObject, LayerMask.NameToLayer("UI") );
						pSlotUI = UiMgr.ins.Get(eUI.RightSlotUI);
						Func.ChangeLayer( pSlotUI.gameObject, LayerMask.NameToLayer("UI") );
						pSlotUI = UiMgr.ins.Get(eUI.ToySlotUI);
						Func.ChangeLayer( pSlotUI.gameObject, LayerMask.NameToLayer("UI") );
					}
				}
				break;
			case prot.ru.game.PROT_RES_GOOGLE_ACCOUNT_CERTIFY:
				{
					res_google_account_certify_s_u obj = pRes as res_google_account_certify_s_u;
					if(define.eResult.FAIL == obj.m_eRes)
					{
					}
					else
					{						
						// 게스트에 설정해 둠
						Preference.SetAccountId( obj.m_pAccount );
						Preference.SetAccountPw( obj.m_pPassword );
						
						WebNetExtend kWebNet = m_pFW.GetWebNet();
						req_game_data_u_s jsonObj = req_game_data_u_s.GetInstance();
						jsonObj.m_pAccount = obj.m_pAccount;
						jsonObj.m_pPassword = obj.m_pPassword;
						kWebNet.Send_req_game_data_u_s(jsonObj);
					}
				}
				break;
			case prot.ru.account.PROT_RES_IAA_ACCOUNT_MIGRATION:
			{
				res_Naver_account_interlock_s_u obj = pRes as res_Naver_account_interlock_s_u;
				
				if(define.eResult.FAIL == obj.m_eRes)
				{
				}
				else
				{
					Debug.Log("res_Naver_account_interlock_s_u success");
					User pUser = m_pFW.GetMy();
					// 연동이 되어있는가
					if( null != obj.m_pNaverAccount && obj.m_pNaverAccount.Contains("@") )
					{
						pUser.SetFinishedNaverInterlock(true);
					}
					else if( null == obj.m_pNaverAccount || string.Empty == obj.m_pNaverAccount )
					{
						pUser.SetFinishedNaverInterlock(false);
					}
					else
					{
						pUser.SetFinishedNaverInterlock(false);
					}
				}
			}
			break;
			}
		}
	}
	
	public void StartLoad()
	{
		m_IsStart = true;
		m_iStep = 0;
	}
}
