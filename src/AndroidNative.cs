/*
 * Declares enums for Android activity result codes, dialog outcomes, license check results, camera
 * capture size, plus-button size and annotation, and calendar months.
 */
using UnityEngine;


public enum AdroidActivityResultCodes {
	/// <summary>
	/// These values are explicitly -1, 0 and 1, so a raw integer result code can be cast straight
	/// to this enum. The other enums number from 0.
	/// </summary>
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}


public enum AndroidDialogResult {
	YES, 
	NO,
	RATED ,
	REMIND,
	DECLINED ,
	CLOSED,
}

public enum AN_LicenseRequestResult {
	RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN,
}

public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}

public enum AN_PlusBtnSize {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	 SIZE_STANDARD
}

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE,
}

public enum AndroidMonth
{
    /// <summary>
    /// No values are assigned, so JANUARY is 0 and DECEMBER is 11.
    /// </summary>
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
