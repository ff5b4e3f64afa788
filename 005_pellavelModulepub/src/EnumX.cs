/*
 * Declares six enums whose members carry explicit integer values with gaps between them.
 */
namespace pellavel.Module.pub {
	/// <summary>
	/// Casting an unlisted integer such as 1 gives an unnamed value, not an error.
	/// </summary>
	public enum AccountInvestmentCategory {
		None = 0,
		Invested = 2,
		InvestedRelated = 4,
		Uninvested = 9,
	}
	public enum AccountInvestmentType {
		None = 0,
		TypeTwo = 2,
		ALLHYMCOK = 8,
		ALLQCOK = 9,
	}
	public enum ProfitAccountKind {
		Income = 0,
		Cost = 4,
	}
	public enum AuditBalanceKind {
		Carry = 0,
		Transfer = 4,
	}
	public enum EnumAudNDJKMCE {
		None = 0, //0
		Amount = 2, //2
		NameAndAmount = 4, //4
		Name = 6, //6
		ClosingBalance = 7, //7
		NewName = 8, //8
	}
	/// <summary>
	/// The default value is Disabled.
	/// </summary>
	public enum AuditToggle {
		Disabled = 0, //0
		Yes = 4, //4
	}
}
