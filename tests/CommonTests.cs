/*
 * Checks that RefineEmailAddress keeps only the trimmed part between angle brackets and returns
 * plain addresses, lists and numbers as given, and that GetSetting throws CustomException for an
 * absent appSettings key.
 */
using System;
using Priveren.Web.Common;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	public class CommonTests
	{
		[Theory]
		[InlineData("Ann Lee <ann@example.org>", "ann@example.org")]
		[InlineData("  ann@example.org ", "ann@example.org")]
		[InlineData("ann@example.org; bob@example.org", "ann@example.org; bob@example.org")]
		[InlineData("3", "3")]
		[InlineData(null, "")]
		public void RefineEmailAddressKeepsTheAddressAlone(string address, string refined)
		{
			Assert.Equal(refined, Utility.RefineEmailAddress(address));
		}

		[Fact]
		public void GetSettingThrowsForAMissingSetting()
		{
			Assert.Throws<CustomException>(() => AppSettings.GetSetting("NoSuchSetting"));
		}
	}
}
