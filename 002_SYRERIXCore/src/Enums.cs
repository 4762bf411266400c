/*
 * Shared enumerations for account and profile pages, favorites locations, media playback state,
 * news panels, image fitting, orders, pagination items and payment choices; none carry behaviour.
 */
using System.Collections.Generic;

namespace SYRERIX.Core
{
    public enum AccountPage
    {
        /// <summary>
        /// Numbering starts at 1, so Profile is 2 and ChangePassword is 4; a field left at its
        /// default holds 0, which names no member.
        /// </summary>
        Home = 1,
        Profile,
        BrowsingHistory,
        ChangePassword,
    }

    public enum FavoritesPageLocation
    {
        List,
        Search,
        Case,
        Pic,
        Video,
        Music,
        ReferenceSource,
    }

    public enum MediaPlayStatus
    {
        /// <summary>
        /// Starting at 1 keeps the default value 0 outside the named states.
        /// </summary>
        None = 1,
        Loading,
        Playing,
        Paused
    }

    public enum NewsPanelPage
    {
        News,
        Article,
    }

    public enum ObjectFit
    {
        None,
        Cover,
        Contain,
        Fill,
    }

    public enum OrderStatus
    {
        None = 0,
        OK = 1,
    }

    public enum PaginationItemType
    {
        IntLiteral = 0,
        First = 1,
        Last = 2,
        Previous = 3,
        Next = 4,
        StartEllipsis = 5,
        EndEllipsis = 6
    }

    public enum PaymentType
    {
        Wechat,
        Alipay
    }

    public enum WordProfilePage
    {
        Home = 1,
        Profile,
        BrowsingHistory,
        ChangePassword,
    }
}
