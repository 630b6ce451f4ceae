/// <summary>
/// Type of an analytics event parameter's value.
/// </summary>
public enum DDNAParamType
{
	STRING,
	BOOL,
	INT,
	FLOAT
}
