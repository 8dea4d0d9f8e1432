/*
 * Checks that ExpiryEngine turns on its hidden notice only when the set date has passed. The test
 * uses yesterday and two days ahead, so the result does not depend on the time of day.
 */
using System;
using UnityEngine;
using Xunit;

public class ExpiryEngineTests : HostReset
{
	static GameObject Notice(DateTime expiry)
	{
		GameObject notice = new GameObject("expired");
		notice.SetActive(false);
		ExpiryEngine engine = new GameObject("expiry").AddComponent<ExpiryEngine>();
		engine.expiryActive = true;
		engine.expiryYear = expiry.Year;
		engine.expiryMonth = expiry.Month;
		engine.expiryDay = expiry.Day;
		engine.expiryObject = notice;
		Host.Frame(1f / 60f);
		return notice;
	}

	[Fact]
	public void ShowsTheNoticeOnlyAfterItsDate()
	{
		Assert.True(Notice(DateTime.Now.AddDays(-1)).activeSelf);
		Assert.False(Notice(DateTime.Now.AddDays(2)).activeSelf);
	}
}
