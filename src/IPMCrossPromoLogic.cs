/*
 * Cross-promotion picker: apps are added, then drawn one at a time. GetNextAppWithBanner
 * optionally takes the previous app, which defaults to null.
 */
using UnityEngine;

public interface IPMCrossPromoLogic
{
    void AddApplication(PMCrossPromoApplication app);
    PMCrossPromoApplication GetNextApp();
    PMCrossPromoApplication GetNextAppWithBanner(PMCrossPromoApplication lastApp = null);
	void CrossPromoWasClicked (PMCrossPromoApplication app);
}
