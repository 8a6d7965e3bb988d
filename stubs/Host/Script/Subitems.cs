// Stand-in for the host test tool: script values that name a part of a control (subitems).
namespace MelleVan.Ft.Script
{
	/// <summary>A part of a control, named in a script: a text, an index, a position, a path, ...</summary>
	public abstract class Subitem
	{
	}

	public class Text : Subitem
	{
		private readonly string text;

		public Text(string text)
		{
			this.text = text;
		}

		public string GetText()
		{
			return text;
		}
	}

	public class Index : Subitem
	{
		private readonly int index;

		public Index(int index)
		{
			this.index = index;
		}

		public int GetIndex()
		{
			return index;
		}
	}

	public class Position : Subitem
	{
		private readonly int position;

		public Position(int position)
		{
			this.position = position;
		}

		public int GetPosition()
		{
			return position;
		}
	}
}
