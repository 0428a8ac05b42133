/*
 * Shows the player's own climax tournament games as a scrollable list. SetData removes the
 * previous rows. If the player's team is among the tournament teams, a ResultListManager on the
 * same object builds rows from the precomputed user game results. Played games have their scores
 * revealed, and each row's toggle is connected to the handler that enables the buttons. If the
 * team did not enter, a not-entered message replaces the list and the scroll bar is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Result;

namespace Zentenix
{
  public class ClimaxTournamentScheduleValue : UIElement
  {
    public GameObject gameResultListWindow;
    public GameObject CTgameResultListPrefab;
    public GameObject notEntry;
    public GameObject notGameResult;
    public GameObject scoreBoardButton;
    public GameObject gameWatchButton;
    public List<GameObject> gameResultListObjects = new List<GameObject>();
    public List<GameObject> GameLists;
    public float scrollWindowY;
    public Vector2 scrollWindowOffset;

    private void Start()
    {
      // Clears rows already in the window, then records the scroll view's starting y and the
      // panel's clip offset.
      gameResultListWindow.DestroyChildren();
      scrollWindowY = gameResultListWindow.GetComponent<UIScrollView>().transform.localPosition.y;
      scrollWindowOffset = gameResultListWindow.GetComponent<UIPanel>().clipOffset;
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      CTgameResultListPrefab = null;
    }

    public void SetData(ClimaxTournamentInfo ct)
    {
      this.AllowInput = true;
      this.notGameResult.SetActive(false);
      this.notEntry.SetActive(false);
      // Removes both the window's children and the rows tracked from the previous call.
      this.gameResultListWindow.DestroyChildren();
      using (List<GameObject>.Enumerator enumerator = this.gameResultListObjects.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          GameObject current = enumerator.Current;
          NGUITools.Destroy(current);
        }
      }
      this.gameResultListObjects.Clear();
      // Entry depends on the team id being in the list, not on whether any results exist.
      if (ct.tournamentTeams.Exists(a =>
      {
        return a.id == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
      }))
      {
        // Without a ResultListManager on this object, no rows are built and the buttons keep their
        // previous state.
        ResultListManager component = this.GetComponent<ResultListManager>();
        if (component != null)
        {
          // The loop below indexes rows by each result's position, so the manager has to produce
          // one row per entry, in the same order.
          component.AddGameResultListData(ct.userGameResultList, out this.GameLists, out this.gameResultListObjects);
          if (this.gameResultListObjects.Count > 0)
          {
            if (ct.userGameResultList.Count != 0)
            {
              int index = 0;
              using (List<GameResultList>.Enumerator enumerator = ct.userGameResultList.GetEnumerator())
              {
                while (enumerator.MoveNext())
                {
                  GameResultList current = enumerator.Current;
                  // Unplayed games keep their score hidden, but every row still gets the toggle
                  // handler.
                  if (current.result != ProtocolService.Param.GameResult.Notplay)
                    this.gameResultListObjects[index].GetComponent<ResultListValues>().ChangeVisibleScoreNew(current, false);
                  EventDelegate.Add(this.gameResultListObjects[index].GetComponent<UIToggle>().onChange, new EventDelegate.Callback(this.OnChangeGameResultListToggle));
                  ++index;
                }
              }
            }
            else
            {
              // Runs when rows exist but there are no user results.
              this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
              this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
              this.notGameResult.SetActive(true);
            }
          }
          // This check runs last, so it overrides the earlier setting: the buttons are enabled
          // only when some row's toggle component is enabled.
          if (this.gameResultListObjects.Exists(a =>
          {
            return a.GetComponent<UIToggle>().enabled;
          }))
          {
            this.scoreBoardButton.GetComponent<UIButton>().isEnabled = true;
            this.gameWatchButton.GetComponent<UIButton>().isEnabled = true;
          }
          else
          {
            this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
            this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
          }
        }
      }
      else
      {
        // The message replaces the list, and the buttons and scroll bar are turned off because
        // there are no rows to select.
        this.notEntry.SetActive(true);
        this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
        this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
        NGUITools.SetActive(this.gameResultListWindow.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
      }
    }

    private void OnChangeGameResultListToggle()
    {
      // Follows the toggle that just changed: on when it is selected, off when it is cleared.
      if (UIToggle.current.value)
      {
        this.scoreBoardButton.GetComponent<UIButton>().isEnabled = true;
        this.gameWatchButton.GetComponent<UIButton>().isEnabled = true;
      }
      else
      {
        this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
        this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
      }
    }
  }
}
