/*
 * Declares enums for log kinds, a set of named keys and message log categories; the Roles and
 * Users pages pass MessageLogType.Role and MessageLogType.User to LogManager.Log.
 */
namespace LabelAssist
{
/// <summary>
/// Summary description for GlobalConstants.
/// </summary>

public enum LogType
{
	Warning,
	Error,
	Info,
	Event,
	Audit
}

public enum Keys
{
	ConnectString,
	DefaultExpireDeltaMonths,
	DropDirectory,
	LabelName,
	LabelsPath,
	LayoutPath,
	LPSServerIP,
	LPSServerPort,
	PerPageWaitTime,
	PrinterNumber,
	PrinterPath,
	LabelDtd,
	SamplePrintWaitTime
}

public enum MessageLogType
{
	Login,
	Logout,
	LabelUpdate,
	LabelPrint,
    Customer,
    User,
    Product,
    Role,
    AuditLog,
    Department,
    Category,
    OtherLabel,
    All
}
}
