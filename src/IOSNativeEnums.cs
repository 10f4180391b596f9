/// <summary>
/// Enums for iOS native features: Game Center boards and data sends, date pickers, dialogs, gallery
/// image formats, StoreKit transactions, Instagram posting and iAd placement.
/// </summary>
public enum GCBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}

public enum GCCollectionType
{
	GLOBAL = 1,
	FRIENDS = 0,
}

public enum GameCenterDataSendType
{
	RELIABLE = 0,
	UNRELIABLE = 1,
}

public enum IOSDateTimePickerMode
{
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4,
}

public enum IOSDialogResult
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
}

public enum IOSGalleryLoadImageFormat
{
	PNG = 0,
	JPEG = 1,
}

public enum IOSTransactionErrorCode
{
	/// <summary>
	/// The names and the values 0 to 5 follow StoreKit's SKError codes, so a native error number
	/// can be cast directly.
	/// </summary>
	SKErrorUnknown = 0,
	SKErrorClientInvalid = 1,
	SKErrorPaymentCancelled = 2,
	SKErrorPaymentInvalid = 3,
	SKErrorPaymentNotAllowed = 4,
	SKErrorStoreProductNotAvailable = 5,
}

public enum InAppPurchaseState
{
	Purchased = 0,
	Failed = 1,
	Deferred = 2,
	Restored = 3,
}

public enum InstagramPostResult
{
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4,
}

public enum iAdGravity
{
	TOP = 0,
	BOTTOM = 1,
}
