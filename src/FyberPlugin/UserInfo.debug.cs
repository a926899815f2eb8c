namespace FyberPlugin
{
	using UnityEngine;

	/**
	* The UserGender represent the different gender options for the user.
	*/
	public enum UserGender
	{
		male,
		female,
		other
	}

	/**
	* The UserMaritalStatus represent the user's relationship status.
	* You amy also need to collect "Sexual Orientation" as well.
	*/
	public enum UserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}

	/**
	* The UserEthnicity can be used to target users according to their ethnicity.
	*/
	public enum UserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}

	/**
	* The UserSexualOrientation represents the gender(s) that the user is physically, romantically, or emotionally attracted to.
	* @note If UserMaritalStatus is set to UserMaritalStatus.single, you should also collect UserSexualOrientation as well.
	*/
	public enum UserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
}
