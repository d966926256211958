/*
 * Builds and shows a top-ten score table. Ten fixed entries with localized names and preset scores
 * are merged with every non-empty saved profile name and its stored score. The list is then sorted
 * from highest to lowest, and the first ten go into the textName and textScores labels. Start
 * wires the first button to close the panel and fills the table once; Escape also closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelRecords : MGUIPanel
{
    /// <summary>
    /// Orders entries by score only, ascending. Names play no part, and List.Sort is unstable, so
    /// entries with equal scores may come out in either order.
    /// </summary>
    private struct PlayerScores : IComparable
    {
        public string name;
        public int score;

        public PlayerScores(string n, int s)
        {
            name = n;
            score = s;
        }

        public int CompareTo(object obj)
        {
            PlayerScores o = (PlayerScores)obj;
            if (score > o.score)
            {
                return 1;
            }
            if (score < o.score)
            {
                return -1;
            }
            return 0;
        }
    }

    public TextMesh[] textName;
    public TextMesh[] textScores;
    private List<PlayerScores> players = new List<PlayerScores>();

    protected override void Start()
    {
        base.Start();
        buttons[0].eventPushOnButton += new EventHandlerMGUIButton(CloseDefault);
        CreateDefaultPlayers();
        ShowPlayers();
    }

    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseDefault(null);
        }
    }

    private void CreateDefaultPlayers()
    {
        players.Add(new PlayerScores(Localization._this._recordsNames[0], 33000));
        players.Add(new PlayerScores(Localization._this._recordsNames[1], 30000));
        players.Add(new PlayerScores(Localization._this._recordsNames[2], 26000));
        players.Add(new PlayerScores(Localization._this._recordsNames[3], 22000));
        players.Add(new PlayerScores(Localization._this._recordsNames[4], 18000));
        players.Add(new PlayerScores(Localization._this._recordsNames[5], 14000));
        players.Add(new PlayerScores(Localization._this._recordsNames[6], 10000));
        players.Add(new PlayerScores(Localization._this._recordsNames[7], 6000));
        players.Add(new PlayerScores(Localization._this._recordsNames[8], 2000));
        players.Add(new PlayerScores(Localization._this._recordsNames[9], 1000));

        // Empty profile name slots are skipped; each filled slot i is paired with the PlayerScores
        // value stored at index i.
        string[] names = Profile.GetNames();
        for (int i = 0; i < names.Length; i++)
        {
            if (names[i] != string.Empty)
            {
                players.Add(new PlayerScores(names[i], Profile.GetInt(Profile.Keys.PlayerScores, i)));
            }
        }

        // Sort gives ascending order and Reverse turns it into descending. For example, a profile
        // score of 25000 lands fourth, after 26000, and pushes the preset 1000 entry out of the
        // ten shown rows.
        players.Sort();
        players.Reverse();
    }

    private void ShowPlayers()
    {
        // Reads exactly ten rows, which the ten preset entries always supply; textName and
        // textScores must each hold at least ten elements.
        for (int i = 0; i < 10; i++)
        {
            textName[i].text = players[i].name;
            textScores[i].text = players[i].score.ToString();
        }
    }
}
