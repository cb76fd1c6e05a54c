namespace SponsorPay
{

	/// <summary>
	/// Possible values for SponsorPay.setUserConnectionType(...)
	/// </summary>
	public enum SPUserConnection
	{
		/// <summary>
		/// Values count up from 0 in declaration order, so wifi is 0; reordering the members
		/// changes them.
		/// </summary>
		wifi,
		three_g
	};

	/// <summary>
	/// Possible values for SponsorPay.setUserEducation(...)
	/// </summary>
	public enum SPUserEducation
	{
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	};

	/// <summary>
	/// Possible values for SponsorPay.setUserEthnicity(...)
	/// </summary>
	public enum SPUserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		/// <summary>
		/// other is last here, with value 8, unlike SPUserEducation where other is 0.
		/// </summary>
		other
	};

	/// <summary>
	/// Possible values for SponsorPay.setUserGender(...)
	/// </summary>
	public enum SPUserGender
	{
		male,
		female,
		other
	};

	/// <summary>
	/// Possible values for SponsorPay.setUserMaritalStatus(...)
	/// </summary>
	public enum SPUserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	};

	/// <summary>
	/// Possible values for SponsorPay.setUserSexualOrientation(...)
	/// </summary>
	public enum SPUserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	};
}
