namespace FyberPlugin
{
	using UnityEngine;

	/**
	* The UserGender represent the different gender options for the user.
	*/
	public enum UserGender
	{
		/// <summary>
		/// Members take implicit values from 0 in declaration order, so inserting or reordering
		/// them changes the number behind every later member.
		/// </summary>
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
		/// <summary>
		/// Per the note on UserSexualOrientation, a single status is the case where orientation
		/// should also be collected.
		/// </summary>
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
		/// <summary>
		/// Both this enum and UserGender end with their own separate member named other.
		/// </summary>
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
