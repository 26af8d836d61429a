using System.Globalization;
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void AChineseSystemGetsTheChineseWordOrder()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
            using (Play play = new Play())
            {
                play.Start("wait 0.5");
                play.Quiet();
                Assert.Equal("cn", DataManager.Instance.GetLocale());
                play.Spawn<Ghost_b>(new Vector3(0, -9, 1));
                play.Do("wait 0.5\nclick GameManager RewardButton\nwait 1.1");
                RewardManager reward = play.Game.m_RewardManager;
                Assert.Equal("获得 " + reward.m_CrossAmount + " 个十字架！", reward.m_Text.text);
                Assert.Equal("还有 2分钟 可领取免费礼物", play.Game.m_UINextRewardTime.text);
                play.Do("click RewardManager CloseReward");
                Assert.Equal("还有 1分钟 可领取免费礼物", play.Game.m_UINextRewardTime.text);
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
