/*
 * Stores DataGridView column widths per named grid inside one application setting string,
 * formatted as "name$w1#w2#...#~name2$...~". Both public methods parse that string into a
 * dictionary. Saving then replaces the grid's entry, serializes the dictionary back, and saves and
 * reloads the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Assembly
{
  public static class SizesSettings
  {
    public static void GetDataColSizes(DataGridView data, string data_name)
    {
      Dictionary<string, string> dict = loadDictionary(Properties.Settings.Default.DataColsSizes);

      if (dict == null)
        return;
      
      if (!dict.ContainsKey(data_name))
        return;

      // Each saved list ends with '#', so Split yields a trailing empty item that no column index
      // reaches.
      string[] str = dict[data_name].Split(new char[] { '#' });

      foreach (DataGridViewColumn dgc in data.Columns)
      {
        try
        {
          // A column with no stored width or a non-numeric entry keeps its current width.
          dgc.Width = Convert.ToInt32(str[dgc.Index]);
        }
        catch (Exception)
        {

        }
      }
    }

    public static void SaveDataColSizes(DataGridView data, string data_name)
    {
      Dictionary<string, string> dict = loadDictionary(Properties.Settings.Default.DataColsSizes);

      if (dict == null)
        dict = new Dictionary<string, string>();

      if (!dict.ContainsKey(data_name))        
          dict.Add(data_name, "");

      string placement = "";
      foreach (DataGridViewColumn dgc in data.Columns)
      {
        // Widths are written in Columns order; GetDataColSizes reads them back by column Index.
        placement += dgc.Width;
        placement += "#";
      }

      dict[data_name] = placement;
     
      Properties.Settings.Default.DataColsSizes = saveDictionary(dict);
      Properties.Settings.Default.Save();
      // Reload reads the just-saved values back into the in-memory settings.
      Properties.Settings.Default.Reload();
    }


    private static string saveDictionary(Dictionary<String, string> d)
    {
      string str = "";
      foreach (string _key in d.Keys)
      {
        // Grid names must not contain '$' or '~', or loadDictionary will split them wrongly.
        str = str + _key + "$";
        str += d[_key];
        str += "~";
      }

      return str;
    }


    private static Dictionary<string, string> loadDictionary(string s)
    {
      if ((s == null) || (s == ""))
        return null;

      Dictionary<string, string> dict = new Dictionary<string, string>();

      // The trailing '~' yields an empty item, whose missing value makes Add throw; that item is
      // skipped. A duplicate name is dropped the same way.
      foreach (string item in s.Split(new char[] { '~' }))
      {
        string[] keyval = item.Split(new char[] { '$' });
        try
        {
          dict.Add(keyval[0], keyval[1]);
        }
        catch (Exception)
        {
        }
      }

      return dict;
    }


  }
}
