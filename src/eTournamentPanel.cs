/*
 * Shows one tournament as a row and runs the player's join flow for it. populateRow stores the
 * tournament and the player's entry, sets prices and button states from the fee and the schedule,
 * and sets a countdown that Update ticks about once a second. The enter and ticket buttons check
 * the app version first. They then either open the esports panel for an existing entry or start a
 * JoinTournament coroutine behind a cancellable progress dialog. The result arrives as a
 * JoinTournamentCompletedEvent, heard only while the panel is enabled, and a successful join
 * registers the entry with the tournament manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;
using Facebook.Unity;
using System;
using System.Collections.Generic;

public class eTournamentPanel : MonoBehaviour {

    public Text tournamentName, tournamentDescription, prizePool;
    public Button enterButton;
    public Text enterButtonText, enterButtonDescription;
    public Button ticketsButton;
    public Text ticketsButtonDescription;
    public Text countDown, noticeMsg;

    /// <summary>
    /// Latest progress dialog, kept so the join result handler can dismiss it.
    /// </summary>
    ProgressPopUpDialog progressPopUp;
    ScreenManager sm;
    eTournamentManager etm;

    eTournament tournament;
    eTournamentEntry entry;
    /// <summary>
    /// Seconds of frame time gathered since the countdown last ticked.
    /// </summary>
    float count;
    /// <summary>
    /// Time left on the countdown; each tick subtracts one second.
    /// </summary>
    TimeSpan clockTimeSpan;
    TimeSpan oneSecond = TimeSpan.FromSeconds(1);

    /// <summary>
    /// Both managers sit on the object tagged GameManager, and the click and join handlers use
    /// them, so those handlers rely on Start having run.
    /// </summary>
    private void Start()
    {
        sm = GameObject.FindWithTag(Tags.GameManager).GetComponent<ScreenManager>();
        etm = GameObject.FindWithTag(Tags.GameManager).GetComponent<eTournamentManager>();
    }

    /// <summary>
    /// Listening only while enabled, and removing the listener on disable, keeps hidden or
    /// destroyed panels from reacting to join results.
    /// </summary>
    private void OnEnable()
    {
        Events.instance.AddListener<JoinTournamentCompletedEvent>(OnTournamentJoinCompleted);
    }

    private void OnDisable()
    {
        Events.instance.RemoveListener<JoinTournamentCompletedEvent>(OnTournamentJoinCompleted);
    }

    /// <summary>
    /// Remembers the tournament and the player's entry, which every click and join handler reads;
    /// entry is null when the player has not joined.
    /// </summary>
    public void populateRow(eTournament tournament, eTournamentEntry entry)
    {
        this.entry = entry;
        this.tournament = tournament;
        tournamentName.text = tournament.name;
        tournamentDescription.text = tournament.description;
        // The {0:n0} format adds group separators and no decimals, so 25000 shows as 25,000 under
        // an English culture.
        prizePool.text = "Prize Pool: " + tournament.prize_currency + " " + String.Format("{0:n0}", tournament.prize);

        if (entry != null)
        {
            enterButtonText.text = "Continue";
            enterButtonDescription.gameObject.SetActive(false);
            ticketsButton.gameObject.SetActive(false);
            // A dirty entry blocks Continue and retries submitting its score right away.
            if (entry.dirty)
            {
                enterButton.interactable = false;
                noticeMsg.text = "You need an internet connection to submit your last entry...";
                entry.SubmitScore();
            }
        }

        // The schedule and countdown run only for tournaments priced as both a one-time and an
        // all-day pass. Otherwise Enter is disabled, clockTimeSpan stays zero and the countdown
        // shows nothing.
        if (tournament.entryFee.credits > 0 && tournament.entryFee.season > 0)
        {
            DateTime start = DateTime.Now.StartOfDay();
            DateTime end = DateTime.Now.EndOfDay();
            if (tournament.type == "daily")
            {
                // Daily offsets are hours counted from today's StartOfDay value. end is computed
                // before start is shifted, so both offsets count from the same base. With
                // startTime 9 and endTime 21, the window runs from start plus 9 hours to start
                // plus 21 hours.
                if(tournament.endTime > 0)
                {
                    end = start.AddHours(tournament.endTime);
                }
                 if(tournament.startTime > 0)
                {
                    start = start.AddHours(tournament.startTime);
                }
                //check if public release date is greater than start day
                if (tournament.start.CompareTo(start) >= 1)
                {
                    // Reached when tournament.start is strictly later than today's opening, since
                    // CompareTo returns a sign; the countdown then targets the release date
                    // itself.
                    noticeMsg.text = "Tournament begins in...";
                    initCounter(DateTime.Now, tournament.start);
                    enterButton.interactable = false;
                    ticketsButton.interactable = false;
                } else if (DateTime.Now.CompareTo(start) <= 0)
                {
                    // Reached before the window opens, including the exact opening moment, so the
                    // countdown targets today's opening.
                    noticeMsg.text = "Today's tournament begins in...";
                    noticeMsg.color = Color.green;
                    initCounter(DateTime.Now, start);
                    enterButton.interactable = false;
                    ticketsButton.interactable = false;
                }
                else if(DateTime.Now.CompareTo(end) >= 0)
                {
                    // The next opening is the same offset one day later: with startTime 9, endTime
                    // 21 and a time of 22:00, the countdown shows about 11 hours.
                    noticeMsg.text = "Sorry today's tournament is closed... Tomorrow's begins in";
                    noticeMsg.color = Color.red;
                    start = start.AddDays(1);
                    initCounter(DateTime.Now, start);
                    enterButton.interactable = false;
                    ticketsButton.interactable = false;
                }
                else
                {
                    // Inside the window the buttons keep their current state and the countdown
                    // targets closing.
                    noticeMsg.text = "Today's tournament closes in...";
                    initCounter(DateTime.Now, end);
                }

               
            } else if(tournament.type == "range")
            {
                // Range tournaments add the offsets to their own start and end dates. An end
                // missing from the JSON stays at the DateTime default, so such a tournament counts
                // as closed.
                start = tournament.start;
                end = tournament.end;
                if (tournament.endTime > 0)
                {
                    end = end.AddHours(tournament.endTime);
                }
                if (tournament.startTime > 0)
                {
                    start = start.AddHours(tournament.startTime);
                }
                if (DateTime.Now.CompareTo(start) <= 0)
                {
                    noticeMsg.text = "Tournament begins in...";
                    noticeMsg.color = Color.green;
                    initCounter(DateTime.Now, start);
                    enterButton.interactable = false;
                    ticketsButton.interactable = false;
                }
                else if (DateTime.Now.CompareTo(end) >= 0)
                {
                    noticeMsg.text = "Sorry tournament is closed...";
                    noticeMsg.color = Color.red;
                    // A zero span makes the countdown blank once UpdateCounter subtracts its
                    // second.
                    initCounter(DateTime.Now, DateTime.Now);
                    enterButton.interactable = false;
                    ticketsButton.interactable = false;
                }
                else
                {
                    noticeMsg.text = "Tournament closes in...";
                    initCounter(DateTime.Now, end);
                }
            }

            enterButtonDescription.text = String.Format("One-time pass: {0}\nAll day pass: {1}", tournament.entryFee.credits, tournament.entryFee.season);
        }
        else
        {
            enterButton.interactable = false;
            enterButtonDescription.gameObject.SetActive(false);
        }

        // Ticket entry is offered only when a ticket price is set.
        if(tournament.entryFee.tickets > 0)
        {
            ticketsButtonDescription.text = String.Format("One-time pass: {0}", tournament.entryFee.tickets);
        } else
        {
            ticketsButton.interactable = false;
            ticketsButtonDescription.gameObject.SetActive(false);
        }
        // Filling the countdown now avoids a blank first second; this call also subtracts a
        // second, so a 10-minute span shows 09:59.
        UpdateCounter();
    }

    /// <summary>
    /// Ticks once more than a second of frame time has gathered. The counter is reset to zero, and
    /// each tick subtracts exactly one second from clockTimeSpan.
    /// </summary>
    void Update()
    {
        count += Time.deltaTime;

        if (count > 1f)
        {
            count = 0f;

            UpdateCounter();
        }
    }

    /// <summary>
    /// Stores only the difference; an endTime before startTime gives a negative span, which shows
    /// as blank.
    /// </summary>
    void initCounter(DateTime startTime, DateTime endTime)
    {
        clockTimeSpan = endTime - startTime;
    }

    /// <summary>
    /// Takes one second off, then picks a format by size. Two days, 3 h, 4 min and 5 s shows as "2
    /// days 03hr(s) 04min(s) 05s"; 3 h 4 min 5 s shows as "03:04:05"; 4 min 5 s shows as "04:05".
    /// Zero or less leaves the text empty.
    /// </summary>
    void UpdateCounter()
    {
        String ts = String.Empty;
        // update timer
        clockTimeSpan = clockTimeSpan.Subtract(oneSecond);
        if (clockTimeSpan.TotalSeconds > 0)
        {
            if (clockTimeSpan.Days > 0)
            {
                ts =  String.Format("{0:0} days {1:00}hr(s) {2:00}min(s) {3:00}s",
                clockTimeSpan.Days, clockTimeSpan.Hours, clockTimeSpan.Minutes, clockTimeSpan.Seconds);
            } else if (clockTimeSpan.Hours > 0)
            {
                ts = String.Format("{0:00}:{1:00}:{2:00}",
                clockTimeSpan.Hours, clockTimeSpan.Minutes, clockTimeSpan.Seconds);
            }
            else {
                ts = String.Format("{0:00}:{1:00}",
                clockTimeSpan.Minutes, clockTimeSpan.Seconds);
            }
        }

        countDown.text = ts;
    }


    /// <summary>
    /// Compares versions numerically with System.Version, so app 1.4 against a minimum of 1.10 is
    /// older (4 &lt; 10) and returns true. The constructor throws on null or malformed strings, so
    /// minAppVersion must be a valid version.
    /// </summary>
    public bool versionIsObselete()
    {
        Version appVersion = new Version(Application.version);//Get App Version
        Version minVersion = new Version(tournament.minAppVersion);//Get Tournament min Version

        if (appVersion.CompareTo(minVersion) < 0)//If app version less than tournament min versoin then prompt update
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A player without an entry goes through a chain of dialogs that picks the pass and starts the
    /// join coroutine behind a cancellable progress dialog; a player with an entry goes straight to
    /// the esports panel.
    /// </summary>
    public void OnNormalEntrySelected()
    {
        UnityAction closeAction = () =>
        {
        };
        if (versionIsObselete())
        {
            UnityAction downloadAction = () =>
            {
                 Application.OpenURL("http://esports.example/#download");
            };
            PopUpDialog.Instance.ShowDialog("Please Update LandaTro", "You are using an outdated version of the app, would you like to download the latest version?", "Okay", downloadAction, "Close", closeAction);
            return;
        }
        if (entry == null)  //if not entered yet
        {
            // Every lambda below captures this variable rather than its value, so each pass choice
            // reassigns it before starting and cancelAction stops whichever coroutine was assigned
            // last. It starts as the one-time join, which showCreditsPopUp starts when credits
            // suffice.
            System.Collections.IEnumerator coroutine = AlvaTecProfileManager.Instance.JoinTournament("one-time", tournament.id);

            UnityAction cancelAction = () =>
            {
                StopCoroutine(coroutine);
            };
            UnityAction useFreeTicketsAction = () =>
            {
                coroutine = AlvaTecProfileManager.Instance.JoinTournament("free", tournament.id);
                progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
                StartCoroutine(coroutine);
            };
            UnityAction useCreditsForOneTimeAction = () =>
            {
                coroutine = AlvaTecProfileManager.Instance.JoinTournament("one-time", tournament.id);
                progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
                StartCoroutine(coroutine);
            };
            UnityAction useCreditsForSeasonAction = () =>
            {
                coroutine = AlvaTecProfileManager.Instance.JoinTournament("season", tournament.id);
                progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
                StartCoroutine(coroutine);
            };
            UnityAction buyCreditsAction = () =>
            {
                sm.ShowStorePanel();
            };

            // One-time path: compares the player's credits with the one-time price
            // entryFee.credits.
            UnityAction showCreditsPopUp = () => {
                if (UserProfile.GetCredits() < tournament.entryFee.credits)
                {
                    // With too few credits, tickets are offered if the tournament takes them and
                    // the player has enough.
                    // Otherwise the player is offered a try anyway or the store.
                    if (tournament.entryFee.tickets > 0 && UserProfile.GetTickets() >= tournament.entryFee.tickets)
                    {
                        PopUpDialog.Instance.ShowDialog("Use Tickets", "It appears you don't have enough alvatec credits, would you like to use your free tickets?", "Okay", useFreeTicketsAction, "Use Credits", useCreditsForOneTimeAction, "Cancel", closeAction);
                    }
                    else
                    {
                        PopUpDialog.Instance.ShowDialog("Need Alvatec Credits?", "It appears you don't have enough alvatec credits, try anyway?", "Okay", useCreditsForOneTimeAction, "Buy Credits", buyCreditsAction, "Cancel", closeAction);
                    }
                }
                else
                {

                    progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
                    StartCoroutine(coroutine);
                }
            };

            // All-day path: compares credits with entryFee.season. With enough credits, the
            // coroutine is reassigned to the season join, because it was created as one-time.
            UnityAction showCreditsPopUpSeason = () => {
                if (UserProfile.GetCredits() < tournament.entryFee.season)
                {
                    if (tournament.entryFee.tickets > 0 && UserProfile.GetTickets() >= tournament.entryFee.tickets)
                    {
                        PopUpDialog.Instance.ShowDialog("Use Tickets", "It appears you don't have enough alvatec credits, would you like to use your free tickets?", "Okay", useFreeTicketsAction, "Use Credits", useCreditsForSeasonAction, "Cancel", closeAction);
                    }
                    else
                    {
                        coroutine = AlvaTecProfileManager.Instance.JoinTournament("season", tournament.id);
                        PopUpDialog.Instance.ShowDialog("Need Alvatec Credits?", "It appears you don't have enough alvatec credits, try anyway?", "Okay", useCreditsForSeasonAction, "Buy Credits", buyCreditsAction, "Cancel", closeAction);
                    }
                }
                else
                {
                    coroutine = AlvaTecProfileManager.Instance.JoinTournament("season", tournament.id);

                    progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
                    StartCoroutine(coroutine);
                }
            };

            // All Day runs showCreditsPopUpSeason and One-time runs showCreditsPopUp; Cancel does
            // nothing.
            PopUpDialog2.Instance.ShowDialog("Tournament or One time Pass?", "Play as many times as you would like while the competition is open with an all day pass or try your luck with one-time pass (only one entry)?", "All Day", showCreditsPopUpSeason, "One-time", showCreditsPopUp, "Cancel", closeAction);
        }
        else
        {
            // The existing entry is handed to the tournament manager before the esports panel
            // opens.
            etm.currTournament = tournament;
            etm.currTournamentEntry = entry;
            sm.OpenESportsPanel();
        }
    }

    /// <summary>
    /// Joins with tickets after the same version check. With enough tickets the free join starts at
    /// once. Otherwise the player can open the friend invite for free tickets or try anyway, and a
    /// refusal comes back through OnTournamentJoinCompleted.
    /// </summary>
    public void OnTicketEntrySelected()
    {
        if (versionIsObselete())
        {
            UnityAction closeAction = () =>
            {
            };
            UnityAction downloadAction = () =>
            {
                Application.OpenURL("http://esports.example/#download");
            };
            PopUpDialog.Instance.ShowDialog("Please Update LandaTro", "You are using an outdated version of the app, would you like to download the latest version?", "Okay", downloadAction, "Close", closeAction);
            return;
        }
        System.Collections.IEnumerator coroutine = AlvaTecProfileManager.Instance.JoinTournament("free", tournament.id);

        UnityAction cancelAction = () =>
        {
            StopCoroutine(coroutine);
        };
        UnityAction useTicketsAction = () =>
        {
            progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
            StartCoroutine(coroutine);
        };
        UnityAction getTicketsAction = () =>
        {
            FreeTicketsControl.ShowFriendInvite();
       
        };

        //if user has enough then use it
        if (tournament.entryFee.tickets <= UserProfile.GetTickets())
        {
            progressPopUp = ProgressPopUpDialog.Instance.ShowDialog("Joining Tournament", "Please Wait...", "Cancel", cancelAction);
            StartCoroutine(coroutine);
        }
        else
        {
            UnityAction closeAction = () =>
            {
            };
            PopUpDialog.Instance.ShowDialog("Not Enough Tickets", "It appears you don't have enough tickets to participate...", "Get Free Tickets", getTicketsAction, "Try Anyway", useTicketsAction, "Close", closeAction);
        }

    }

    /// <summary>
    /// Every enabled panel receives each join result, so only the one whose tournament id matches
    /// acts on it, closing its progress dialog first.
    /// </summary>
    void OnTournamentJoinCompleted(JoinTournamentCompletedEvent jtse)
    {
        if (jtse.tournamentId == tournament.id)
        {
            if (progressPopUp != null)
            {
                progressPopUp.Dismiss();
            }

            string status = jtse.response["status"].str;
            if (status == "success")
            {
                // A success without an entry field does nothing more. With one, the entry is added
                // to the tournament manager, the esports panel opens, and the join is logged to
                // the Facebook SDK, Unity Analytics and a OneSignal tag.
                if (jtse.response.HasField("entry"))
                {
                    etm.AddEntry(jtse.response["entry"], tournament);
                    sm.OpenESportsPanel();

                    Dictionary<string, object> facebookEventParameters = new Dictionary<string, object>();
                    facebookEventParameters[AppEventParameterName.ContentType] = "Joined ESports Tournament";
                    FB.LogAppEvent(
                        AppEventName.ViewedContent, null,
                        facebookEventParameters
                        );
                    Analytics.CustomEvent("joined_esports_tournament", new Dictionary<string, object>
                    {
                        { "publisher", GameManager.publisher }
                    });
                    OneSignal.SendTag("joined_esports_tournament", true.ToString());
                }
            }
            else
            {
                UnityAction closeAction = () =>
                {
                };
                UnityAction buyCreditsAction = () =>
                {
                    sm.ShowStorePanel();
                };

                String message = "Unknown error, please check internet connection and try again..";
                // A server message is shown with a Buy Credits option; without one, a generic
                // connection hint is shown with only Close.
                if (jtse.response.HasField("message"))
                {
                    message = jtse.response["message"].str;
                    PopUpDialog2.Instance.ShowDialog("Unable to join tournament", message, "Buy Credits", buyCreditsAction, "Close", closeAction);
                }
                else {
                    PopUpDialog2.Instance.ShowDialog("Unable to join tournament", message, "Close", closeAction);
                }
            }
        }
    }

}
