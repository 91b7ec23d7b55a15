/// <summary>
/// Declares plain value sets used by platform plugin code; none carry behavior. Members without an
/// explicit number count up from 0 in declaration order, so reordering them changes any value
/// stored or passed as an int. Several sets pin their numbers instead: AN_SoomlaEventType,
/// AN_SoomlaSocialProvider and GADBannerSize start at 1, leaving 0 unnamed, and the two time-span
/// sets list ALL_TIME as 2 first, down to TODAY as 0.
/// </summary>
public enum AN_Bool
{
    Yes,
    No
}

public enum AN_CameraCaptureType
{
    Thumbnail,
    FullSizePhoto
}

public enum AN_InAppType
{
    Consumable,
    NonConsumable,
    Subscription
}

public enum AN_LicenseRequestResult
{
    RESULT_LICENSED,
    RESULT_RETRY,
    RESULT_NOT_LICENSED,
    ERROR_CHECK_IN_PROGRESS,
    ERROR_INVALID_PACKAGE_NAME,
    ERROR_INVALID_PUBLIC_KEY,
    ERROR_MISSING_PERMISSION,
    ERROR_NON_MATCHING_UID,
    ERROR_NOT_MARKET_MANAGED,
    ERROR_UNKNOWN
}

/// <summary>
/// Denied is -1, so only a status int of 0 or -1 casts to a named member; any other value gives an
/// unnamed one.
/// </summary>
public enum AN_PermissionState
{
    PERMISSION_GRANTED = 0,
    PERMISSION_DENIED = -1
}

public enum AN_PlusBtnAnnotation
{
    ANNOTATION_NONE,
    ANNOTATION_BUBBLE,
    ANNOTATION_INLINE
}

public enum AN_PlusBtnSize
{
    SIZE_SMALL,
    SIZE_MEDIUM,
    SIZE_TALL,
    SIZE_STANDARD
}

public enum AN_PushNotificationService
{
    Google,
    OneSignal,
    Parse
}

public enum AN_SoomlaEventType
{
    SOOMLA_EVENT_STARTED = 1,
    SOOMLA_EVENT_FINISHED = 2,
    SOOMLA_EVENT_CNACELED = 3,
    SOOMLA_EVENT_FAILED = 4
}

public enum AN_SoomlaSocialProvider
{
    FACEBOOK = 1,
    TWITTER = 2,
    GOOGLE = 3,
    INSTAGRAM = 4
}

/// <summary>
/// Numbers follow Android's Activity result codes, where success is -1 and cancel is 0.
/// </summary>
public enum AdroidActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1
}

public enum AndroidCameraImageFormat
{
    JPG,
    PNG
}

public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}

/// <summary>
/// JANUARY is 0, so month numbers from this set are zero-based and DECEMBER is 11.
/// </summary>
public enum AndroidMonth
{
    JANUARY,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER
}

public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

/// <summary>
/// GLOBAL is 1 and FRIENDS 0 here, the reverse of GPCollectionType's implicit numbering.
/// </summary>
public enum GK_CollectionType
{
    GLOBAL = 1,
    FRIENDS = 0
}

public enum GK_InviteRecipientResponse
{
    Accepted,
    Declined,
    Failed,
    Incompatible,
    UnableToConnect,
    NoAnswer
}

public enum GK_MatchSendDataMode
{
    RELIABLE,
    UNRELIABLE
}

public enum GK_MatchType
{
    TurnBased,
    RealTime
}

public enum GK_PhotoSize
{
    GKPhotoSizeSmall,
    GKPhotoSizeNormal
}

public enum GK_PlayerConnectionState
{
    Unknown,
    Connected,
    Disconnected
}

public enum GK_TimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GK_TurnBasedMatchOutcome
{
    None,
    Quit,
    Won,
    Lost,
    Tied,
    TimeExpired,
    First,
    Second,
    Third,
    Fourth
}

public enum GK_TurnBasedMatchStatus
{
    Unknown,
    Open,
    Ended,
    Matching
}

public enum GK_TurnBasedParticipantStatus
{
    Unknown,
    Invited,
    Declined,
    Matching,
    Active,
    Done
}

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}

public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}
