/*
 * Holds the team names and the selected team index, saved through SaveUtillity under the Teams
 * save file. Init must run before any other call. It loads the saved data, or, when none exists,
 * seeds it from the injected settings with index 0 and saves it at once. Adding a team selects
 * that team and saves. Choosing a team saves the index and points the save utility at that team's
 * collection file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class LoginManager
{
    Settings settings;
    SaveUtillity saveUtility;
    LoginData loginData;

    #region Classes

    [System.Serializable]
    public class Settings
    {
        public LoginData loginData;
    }

    [System.Serializable]
    public class LoginData
    {
        public int selectedTeamIndex;
        public List<string> teams;

        /// <summary>
        /// The teams list is shared, not copied. After seeding, a team added here also appears in
        /// settings.loginData.teams.
        /// </summary>
        public LoginData(LoginData loginData, int selectedTeamIndex)
        {
            teams = loginData.teams;
            this.selectedTeamIndex = selectedTeamIndex;
        }
    }


    #endregion

    #region Init

    [Inject]
    public void Construct(Settings settings, SaveUtillity saveUtility)
    {
        this.settings = settings;
        this.saveUtility = saveUtility;
    }

    public void Init()
    {
        loginData = saveUtility.Load<LoginData>(SaveFileType.Teams);
        if (loginData == null)
        {
            loginData = new LoginData(settings.loginData, 0);
            SaveData(loginData);
        }
    }

    #endregion

    #region Public

    public string[] ReturnTeamNames()
    {
        return loginData.teams.ToArray();
    }

    public int ReturnSelectedTeamIndex()
    {
        return loginData.selectedTeamIndex;
    }

    public bool TeamExists(string teamName)
    {
        return loginData.teams.Contains(teamName);
    }

    public bool AddTeam(string teamName)
    {
        // Null, empty and already present names are rejected without saving. The check is
        // case-sensitive, so "Red" and "red" are two teams.
        if (string.IsNullOrEmpty(teamName) || TeamExists(teamName))
        {
            Debug.LogWarning(teamName + " invalid team name");
            return false;
        }

        loginData.teams.Add(teamName);
        // Names are unique, so the new name's index is always teams.Count - 1. With three teams
        // before the add, the new team gets index 3.
        loginData.selectedTeamIndex = loginData.teams.IndexOf(loginData.teams.Last());
        saveUtility.Save<LoginData>(loginData, SaveFileType.Teams);
        Debug.Log("Added team " + teamName);
        return true;
    }

    public void SetTeam(int teamIndex, string teamName)
    {
        loginData.selectedTeamIndex = teamIndex;
        SaveData(loginData);
        // The selection is saved before the save utility switches to the team's collection file.
        saveUtility.SetCollectionFile(teamName);
    }

    #endregion

    #region Private

    void SaveData(LoginData loginData)
    {
        saveUtility.Save<LoginData>(loginData, SaveFileType.Teams);
    }

    #endregion
}
