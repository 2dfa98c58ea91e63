/*
 * Maintains a combo box's items as a most-recent-first list of strings capped at a given size, and
 * finds a string's index among them.
 */
using System;
using System.Windows.Forms;

namespace com.prirofen.mesh.utils
{

	/// <summary>
	/// Util class for combo box.
	/// </summary>
	public class ComboBoxUtils
	{

		public static void  AddStringToCombo(ComboBox combo, System.String input, int maxItems)
		{
			if (maxItems < 1)
			{
				throw new System.Exception("Invalid maximum items passed in");
			}
			ComboBox.ObjectCollection comItems = combo.Items;
			int numItems = comItems.Count;

			// Remove previous instance
			for (int i = 0; i < numItems; i++)
			{
				if (((System.String) comItems[i]) == input)
				{
					comItems.RemoveAt(i);
					break;
				}
			}

			// Trims only when exactly full, e.g. cap 3 with [a,b,c] and new d drops c, giving
			// [d,a,b].
			if (comItems.Count == maxItems)
			{
				comItems.RemoveAt(maxItems - 1);
			}

			// Add new instance
			comItems.Insert(0, input);
		}


		public static int  ContainsString(ComboBox combo, System.String searchStr)
		{
			ComboBox.ObjectCollection comItems = combo.Items;
			{
				int numItems = comItems.Count;
				for (int i = 0; i < numItems; i++)
				{
					System.Object item = comItems[i];
					// Null items are skipped; others match by their ToString text.
					if (item != null && item.ToString().Equals(searchStr))
						return i;
				}
			}
			return -1;
		}
	}
}
