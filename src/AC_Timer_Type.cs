/// <summary>
/// Two timer directions; an unset field defaults to CountDown, value 0.
/// </summary>
public enum AC_Timer_Type{

	CountDown,
	CountUp
}
