// Stands in for the Google2u runtime's table interfaces, as the generated tables in src/Google2u implement them.
namespace Google2u
{
	public interface IGoogle2uRow
	{
		int Length { get; }
		string this[int i] { get; }
		string GetStringData(string colID);
		string GetStringDataByIndex(int index);
	}

	public interface IGoogle2uDB
	{
		IGoogle2uRow GetGenRow(string in_RowString);
	}
}
