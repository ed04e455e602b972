/*
 * Stores cross-promo apps under ids from an insertion counter and keeps those ids in a list
 * ordered by ascending priority value. GetNextApp walks that list, skips apps that cannot be
 * shown, and picks at random among the eligible apps that share the smallest priority value.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using BRANODEX.Utils;

public class PMCrossPromoStandardLogic : IPMCrossPromoLogic
{
    private int appCounter;
    private Dictionary<int, PMCrossPromoApplication> applications;
    private List<int> queue; 
	
	public PMCrossPromoStandardLogic() {
        applications = new Dictionary<int, PMCrossPromoApplication>();
        queue = new List<int> ();
	}
	
	public void AddApplication(PMCrossPromoApplication app) {
        // Ids count up from 0 and never repeat.
        applications.Add(appCounter, app);
        PutToQueue(appCounter, app.priority);
        appCounter++;
	}
	
	public PMCrossPromoApplication GetNextApp() {
        return GetNextApp(false);
	}
	
	public PMCrossPromoApplication GetNextAppWithBanner(PMCrossPromoApplication lastApp = null) {
        return GetNextApp(true, lastApp);
	}
	
	private PMCrossPromoApplication GetNextApp(bool isBanner, PMCrossPromoApplication lastApp = null) {

        if (queue.Count <= 0) {
            return null;
        }

        int selectedId = -1;
        int maxPriority = -1;
        List<int> lastIds = new List<int>();
        for (int i = 0; i != queue.Count; ++i) {

            if (IsAppPossibleToDisplay(queue[i], isBanner, lastApp)) {

                // Because the queue is ascending, the first eligible group has the smallest
                // priority, and the first larger priority ends the loop with a random pick from
                // that group. For example, with eligible priorities 1, 1 and 3, the 3 triggers a
                // pick between the two 1s.
                if (maxPriority < applications[queue[i]].priority) {

                    selectedId = GetAppidFromGroup(lastIds);
                    if (selectedId == -1) {
                        lastIds.Clear();
                        maxPriority = applications[queue[i]].priority;
                        lastIds.Add(queue[i]);
                    } else {
                        break;
                    }
                } else {
                    lastIds.Add(queue[i]);
                }
            }
        }

        // Reached when no larger priority ended the loop, for instance when all eligible apps
        // share one priority; an empty group gives null.
        if (selectedId == -1) {
            selectedId = GetAppidFromGroup(lastIds);
        }

        if (selectedId == -1) {
            return null;
        } else {
            return applications[selectedId];
        }
    }

    private int GetAppidFromGroup(List<int> group) {
        if (group.Count <= 0) {
            return -1;
        } else {
            return group[UnityEngine.Random.Range(0, group.Count)];
        }
    }
	
	public void CrossPromoWasClicked(PMCrossPromoApplication app) {
		// Apps with an empty tracking link open nothing.
		if (app.trackingLink != string.Empty) {
			PMTrackerBinding.PMTryOpenUrl(app.trackingLink);
		}
	}
	
	private bool IsAppPossibleToDisplay(int id) {
        return IsAppPossibleToDisplay(id, false);
    }

    /// <summary>
    /// An app is eligible only if it has a creative of the requested kind, is not installed, has
    /// reached its start time in local DateTime.Now, and passes CanBeDisplayed. For banners, its
    /// appId must also differ from the last app's.
    /// </summary>
    private bool IsAppPossibleToDisplay(int id, bool isBanner, PMCrossPromoApplication lastApp = null) {
        //sprawdzenie dostepnosci creative
        if (isBanner && !applications[id].IsAnyBanner()) { 
            return false;
        }
        if(!isBanner && !applications[id].IsAnyInterstital()){
            return false;
        }

        //sprawdzenie czy aplikacja jest zainstalowana
        if (PluginManager.AppIsInstalled (applications[id].appId)) {
            return false;
        }
		
		//sprawdzenie daty startu
        if (System.DateTime.Compare(System.DateTime.Now, applications[id].startTime) < 0) {
			return false;
		}
		
		//sprawdzenie czasu
		if (!applications[id].CanBeDisplayed()) {
			return false;
		}

        //sprawdzenie czy nie ta sama aplikacja
        if (lastApp != null && isBanner && applications[id].appId == lastApp.appId) {
            return false;
        }
		
        return true;	
    }
	
	private void PutToQueue(int id, int priority) {
        for (int i = 0; i != queue.Count; ++i) {
            // The id goes before the first strictly larger priority, so equal priorities keep
            // insertion order; for example, adding 2 to priorities 1 and 3 gives 1, 2, 3.
            if (applications[queue[i]].priority > priority) {
                queue.Insert(i, id);                
                return;
            }
        }        
        queue.Add(id);
    }
}
