using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks the player's friends to help on the current riddle stage: a row copied from the view's
/// Friend row for each friend, with an ask button that is off once that friend was asked on the
/// stage.
/// </summary>
public class UIFriendsRequest : UIWindow
{
    private List<UIButton> m_askBtns = new List<UIButton>();

    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonClick("Close", () => LoginState.Instance.ClosePopUpWindow(true, false));
        GameObject template = GetChildComponent<Transform>("Friend").gameObject;
        List<CloudFriendData> friends = RiddleManager.Singleton.GetHelpedFriends();
        for (int i = 0; i < friends.Count; i++)
        {
            CloudFriendData friend = friends[i];
            GameObject row = GameObject.Instantiate(template);
            row.transform.parent = template.transform.parent;
            row.name = "Friend" + (i + 1);
            row.SetActive(true);
            UIToolkits.FindComponent<SocialHeadTexture>(row.transform, "SocialHead").TryDisplayHead(friend.HeadUrl);
            UIToolkits.FindComponent<UILabel>(row.transform, "NameLabel").text = friend.DisplayName;
            UIButton askBtn = UIToolkits.FindComponent<UIButton>(row.transform, "AskBtn");
            UIToolkits.AddChildComponentMouseClick(askBtn.gameObject, () =>
            {
                CloudStore.Instance.AskRiddleHelp(RiddleManager.Singleton.CurStageNum, friend.FriendUserId);
                askBtn.isEnabled = false;
            });
            m_askBtns.Add(askBtn);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        List<string> asked;
        if (!CloudStore.Instance.RiddleRequests.TryGetValue(RiddleManager.Singleton.CurStageNum, out asked))
        {
            asked = new List<string>();
        }
        List<CloudFriendData> friends = RiddleManager.Singleton.GetHelpedFriends();
        for (int i = 0; i < m_askBtns.Count; i++)
        {
            m_askBtns[i].isEnabled = !asked.Contains(friends[i].FriendUserId);
        }
    }
}
