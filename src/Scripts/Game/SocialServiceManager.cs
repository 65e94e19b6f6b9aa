/*
 * Activates Google Play Games as the Unity Social platform, signs in the local user, and caches
 * the user's achievements keyed by id. Start creates the cache and subscribes to tutorial-step and
 * user-level change events, and OnDestroy unsubscribes them. On each change the handler first
 * checks that the user is signed in. It then reads the achievement rows for that condition type
 * from the data table and skips rows with no Android id or ones the cache already marks completed.
 * It reports progress for the rest and finally reloads achievements to refresh the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine.SocialPlatforms;


public class SocialServiceManager : SingletoneMonobehaviour<SocialServiceManager>
{
    public void Initialize()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Authentication finishes asynchronously; its result arrives in ProcessAuthentication,
        // which loads achievements only on success.
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void ProcessAuthentication(bool iSuccess)
    {
        if (iSuccess)
        {
            // Get achievements u have done
            Social.LoadAchievements(ProcessLoadedAchievements);

            ST.DebugLog.Debug("SocialServiceManager: Success to authenticate");
        }
        else
        {
            ST.DebugLog.Debug("SocialServiceManager: Failed to authenticate");
        }
    }

    void ProcessLoadedAchievements (IAchievement[] iAchievements)
    {
        // An empty result leaves the existing cache untouched; only a non-empty result clears it
        // and fills it again.
        if (iAchievements.Length == 0)
            ST.DebugLog.Debug("SocialServiceManager: no achievements found");
        else
        {
            mLoadedAchivements.Clear();

            ST.DebugLog.Debug("SocialServiceManager: Got " + iAchievements.Length + " achievement instances");
            string lLog = "My achievements:\n";
            foreach (IAchievement lAchievement in iAchievements) {
                // The cache is what the change handlers consult to skip achievements that are
                // already completed.
                mLoadedAchivements.Add(lAchievement.id, lAchievement);
                lLog += "\t" + lAchievement.id + " " +
                lAchievement.percentCompleted + " " +
                    lAchievement.completed + " " +
                    lAchievement.lastReportedDate + "\n";
            }
            ST.DebugLog.Debug(lLog);
        }
    }

    void OnChangeTutorialStep(int iStep)
    {
        ST.DebugLog.Debug("SocialServiceManager: On change tutorial step to " + iStep);
        // When the user is not signed in, the change is dropped; nothing is queued to report
        // later.
        if (!Social.localUser.authenticated)
            return;
        List<static_achievements_item>  lAchievements =  Singletone<DataTableManager>.Instance.achivement_DataTable.GetAchievements(static_achievements_item.ConditionType.TUTORIAL_STEP);
        if (lAchievements != null && 0 < lAchievements.Count)
        {
            int     lNumAchievements = lAchievements.Count;
            for (int i = 0; i < lNumAchievements; i++)
            {
                string  lAchievementId = string.Empty;

                static_achievements_item lCurItem = lAchievements[i];
                lAchievementId = lCurItem.AchievementID_Android;

                // Rows with no Android id are skipped, since there is nothing to report against.
                if (lAchievementId == string.Empty)
                    continue;

                if (mLoadedAchivements.ContainsKey(lAchievementId) && mLoadedAchivements[lAchievementId].completed)
                    continue;

                bool    IsTutorialDone = Singletone<UserDataManager>.Instance.IsTutorialDone();
                // Progress is all or nothing: 100 once the tutorial is done, otherwise 0, whatever
                // iStep is.
                double  lProgress = IsTutorialDone ? 100.0 : 0;
                Social.ReportProgress(lAchievementId, lProgress, null);
                ST.DebugLog.Debug("SocialServiceManager: Report progress " + lAchievementId + " = " + lProgress);
            }

            // Reloading refreshes the completed flags so later changes skip finished achievements.
            // The reports pass a null callback, so this reload is not ordered after them.
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
    }

    void OnChangeUserLevel(int iLevel)
    {
        ST.DebugLog.Debug("SocialServiceManager: On change user level to " + iLevel);
        if (!Social.localUser.authenticated)
            return;
        List<static_achievements_item> lAchievements = Singletone<DataTableManager>.Instance.achivement_DataTable.GetAchievements(static_achievements_item.ConditionType.USER_LEVEL);
        if (lAchievements != null && 0 < lAchievements.Count)
        {
            int lNumAchievements = lAchievements.Count;
            for (int i = 0; i < lNumAchievements; i++)
            {
                static_achievements_item lCurItem       = lAchievements[i];
                string                   lAchievementId = string.Empty;
                lAchievementId  = lCurItem.AchievementID_Android;

                if (lAchievementId == string.Empty)
                    continue;

                if (mLoadedAchivements.ContainsKey(lAchievementId) && mLoadedAchivements[lAchievementId].completed)
                    continue;

                // Levels below the target give a proportional percentage computed in float. For
                // example, level 3 against a Value of 10 gives 3 / 10 * 100 = 30. Reaching or
                // passing the target gives 100. With a Value of 0, a non-negative level takes the
                // 100 branch, so no division by zero happens.
                double  lProgress = iLevel < lCurItem.Value ? (float)iLevel / (float)lCurItem.Value * 100.0 : 100.0;
                Social.ReportProgress(lAchievementId, lProgress, null);
                ST.DebugLog.Debug("SocialServiceManager: Report progress " + lAchievementId + " = " + lProgress);
            }
                Social.LoadAchievements(ProcessLoadedAchievements);
        }
    }
    void Start()
    {
        // The cache is created here, not at field declaration, so it is null until Start has run.
        mLoadedAchivements = new Dictionary<string, IAchievement>();
        UserDataManager.TutorialStepIndex.OnChangeEvent += OnChangeTutorialStep;
        UserDataManager.Level.OnChangeEvent += OnChangeUserLevel;
    }
    void OnDestroy()
    {
        UserDataManager.TutorialStepIndex.OnChangeEvent -= OnChangeTutorialStep;
        UserDataManager.Level.OnChangeEvent -= OnChangeUserLevel;
    }
    Dictionary<string, IAchievement> mLoadedAchivements;
}
