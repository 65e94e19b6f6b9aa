/*
 * Defines three contracts: saving, loading and resetting state against an ST_GameData object,
 * reporting screens and events to a tracker, and reacting to button actions. Every tracker and
 * button method returns a bool.
 */
namespace ST
{
    public interface ISaveLoad
    {
        void Load(ST_GameData iGameData);
        void Save(ST_GameData iGameData);
        void ResetBegin(ST_GameData iGameData);
        void ResetEnd(ST_GameData iGameData);
    }

    public interface ITracker
    {
        bool IsInitialize();
        bool OpenReviewPage();
        bool ScreenTracking(string iScreenName);
        bool EventTracking(string iCategory, string iAction);
        bool EventTracking(string iCategory, string iAction, string iLabel);
        bool EventTracking(string iCategory, string iAction, string iLabel, long iValue);
    }

    public interface IUIActionHandler
    {
        bool OnButtonPressed(ST_ButtonAction iButton);
    }
}
