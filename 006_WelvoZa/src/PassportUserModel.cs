/*
 * Data shapes for passport login responses: a first-step token, a second-step token that nests the
 * user's account fields, a detailed profile nested as code, body and data, extra login info, an
 * SMS result code and membership state. Fields are public so JSON mappers can fill them by name.
 */
using System;

// passport user

[Serializable]
public class DetailUserInfoValueObject
{
	public int code;
	public DetailUserInfoBodyValueObject body;
}

[Serializable]
public class DetailUserInfoBodyValueObject
{
	/// <summary>
	/// The profile fields sit two levels down, under body.data.
	/// </summary>
	public DetailUserInfoDataValueObject data;
}

[Serializable]
public class DetailUserInfoDataValueObject
{
	public string sname; // user name
	public string mobile; // user phone
	public string userId; // user id
	public string picture; // avatar url
}

[Serializable]
public class FirstTokenValueObject
{
	public string resultCode;
	public string passid;
	public string token;
	public string username;
	/// <summary>
	/// The @ prefix allows the C# keyword as a field name; the member's name is still implicit, so
	/// it maps to an implicit key.
	/// </summary>
	public string @implicit;
	public string resultString;
	public string flowCode;
}

public class MemberInfoValueObject
{
	public bool isDiamond; // 是否是金卡会员
	public string memberDate; // 会员过期日
}

[Serializable]
public class SecondaryTokenValueObject
{
	public string resultCode;
	public string loginId;
	public UserInfoValueObject userInfo;
	public string sign;

	/// <summary>
	/// Prints each userInfo field, including userToken, one per line. A null userInfo makes this
	/// throw NullReferenceException.
	/// </summary>
	public override string ToString()
	{
		return string.Format(
			"resultCode={0}\nuserId={1}\nuserNum={2}\nmobile={3}\nareaId={4}\ncityId={5}\ncarrierCode={6}\npassId={7}\nuserToken={8}\nexpiredOn={9}\nsign={10}",
			resultCode,
			userInfo.userId,
			userInfo.userNum,
			userInfo.mobile,
			userInfo.areaId,
			userInfo.cityId,
			userInfo.carrierCode,
			userInfo.passId,
			userInfo.userToken,
			userInfo.expiredOn,
			sign);
	}
}

[Serializable]
public class ExtInfoValueObject
{
	public string userNum;
	public string @implicit;
	public string loginId;
	public string disablemigu;
	public string headimageurl; // 用户头像
	public string client_id;
	public string isNeedToLormero;
	public string appType;
	public string nickname; // 昵称
	public string userIp;
	public string isNeedLocalRegister;
}

[Serializable]
public class UserInfoValueObject
{
	public string userId;
	public string userNum;
	public string mobile;
	public string areaId;
	public string cityId;
	public string carrierCode;
	public string passId;
	public string userToken;
	public string expiredOn;
}

[Serializable]
public class SmsValueObject
{
	/// <summary>
	/// Here resultCode is a number, while the token objects carry it as a string.
	/// </summary>
	public int resultCode;
}
