/*
 * Part of the Rbf class that serves lookups for a rebar and footing workflow. Contractor and
 * branch names come from the database file at m_Db. Template folders, template file names and part
 * lists come from XML files read into DataSets. Drawing geometry is also analysed here:
 * GetOutlines calls GetOutlinePolygons, which chains connected lines into closed polygons through
 * the recursive CollectVertex, and GetUnitJointType classifies how a line meets others at a point
 * by running a fixed sequence of predicates. Most methods rethrow failures as ApplicationException
 * carrying only the message, while the outline methods swallow errors and return an empty list.
 */
using System.Xml;

namespace RebarFactory
{
  public partial class Rbf : IDisposable
  {
    // 施工会社一覧取得
    public List<string> GetContractorList(string filter)
    {
      // Declared outside the try so that the finally block can dispose whatever was created, even
      // when a later step throws.
      DataBase? db = null;
      System.Data.DataTable? dtM03_Contractor = null;

      try
      {
        List<string> lstContractor = [];

        // A missing database file yields an empty list instead of an exception.
        if (!File.Exists(m_Db)) return lstContractor;

        // Each kana row label becomes an OR filter on the first character of F_Kana. The カ, サ, タ
        // and ハ rows also include their voiced initials (ガ, ザ, ダ, バ and so on). "全て" is cleared to
        // an empty string, and any other value is passed to GetTable as a raw filter.
        if (filter == "全て")
          filter = string.Empty;
        else if (filter == "ア行")
          filter = "F_Kana LIKE 'ア%' OR F_Kana LIKE 'イ%' OR F_Kana LIKE 'ウ%' OR F_Kana LIKE 'エ%' OR F_Kana LIKE 'オ%'";
        else if (filter == "カ行")
          filter = "F_Kana LIKE 'カ%' OR F_Kana LIKE 'キ%' OR F_Kana LIKE 'ク%' OR F_Kana LIKE 'ケ%' OR F_Kana LIKE 'コ%' OR F_Kana LIKE 'ガ%' OR F_Kana LIKE 'ギ%' OR F_Kana LIKE 'グ%' OR F_Kana LIKE 'ゲ%' OR F_Kana LIKE 'ゴ%'";
        else if (filter == "サ行")
          filter = "F_Kana LIKE 'サ%' OR F_Kana LIKE 'シ%' OR F_Kana LIKE 'ス%' OR F_Kana LIKE 'セ%' OR F_Kana LIKE 'ソ%' OR F_Kana LIKE 'ザ%' OR F_Kana LIKE 'ジ%' OR F_Kana LIKE 'ズ%' OR F_Kana LIKE 'ゼ%' OR F_Kana LIKE 'ゾ%'";
        else if (filter == "タ行")
          filter = "F_Kana LIKE 'タ%' OR F_Kana LIKE 'チ%' OR F_Kana LIKE 'ツ%' OR F_Kana LIKE 'テ%' OR F_Kana LIKE 'ト%' OR F_Kana LIKE 'ダ%' OR F_Kana LIKE 'ヂ%' OR F_Kana LIKE 'ヅ%' OR F_Kana LIKE 'デ%' OR F_Kana LIKE 'ド%'";
        else if (filter == "ナ行")
          filter = "F_Kana LIKE 'ナ%' OR F_Kana LIKE 'ニ%' OR F_Kana LIKE 'ヌ%' OR F_Kana LIKE 'ネ%' OR F_Kana LIKE 'ノ%'";
        else if (filter == "ハ行")
          filter = "F_Kana LIKE 'ハ%' OR F_Kana LIKE 'ヒ%' OR F_Kana LIKE 'フ%' OR F_Kana LIKE 'ヘ%' OR F_Kana LIKE 'ホ%' OR F_Kana LIKE 'バ%' OR F_Kana LIKE 'ビ%' OR F_Kana LIKE 'ブ%' OR F_Kana LIKE 'ベ%' OR F_Kana LIKE 'ボ%'";
        else if (filter == "マ行")
          filter = "F_Kana LIKE 'マ%' OR F_Kana LIKE 'ミ%' OR F_Kana LIKE 'ム%' OR F_Kana LIKE 'メ%' OR F_Kana LIKE 'モ%'";
        else if (filter == "ヤ行")
          filter = "F_Kana LIKE 'ヤ%' OR F_Kana LIKE 'ユ%' OR F_Kana LIKE 'ヨ%'";
        else if (filter == "ラ行")
          filter = "F_Kana LIKE 'ラ%' OR F_Kana LIKE 'リ%' OR F_Kana LIKE 'ル%' OR F_Kana LIKE 'レ%' OR F_Kana LIKE 'ロ%'";
        else if (filter == "ワ行")
          filter = "F_Kana LIKE 'ワ%' OR F_Kana LIKE 'ヲ%' OR F_Kana LIKE 'ン%'";

        // DB読込み
        db = new(m_Db);
        db.Connect();
        string orderBy = "F_Code";
        // Sorting by F_Code makes the returned names follow code order, not name or kana order.
        dtM03_Contractor = db.GetTable("M03_Contractor", filter, orderBy);
        for (int i = 0; i < dtM03_Contractor.Rows.Count; i++)
        {
          System.Data.DataRow dr = dtM03_Contractor.Rows[i];
          // Embedded CR and LF characters are removed so each name is one line, for example
          // "A\r\nB" becomes "AB".
          string contractor = dr["F_Name"].ToString()!.Replace("\r", "").Replace("\n", "");
          lstContractor.Add(contractor);
        }

        return lstContractor;
      }
      catch (Exception ex)
      {
        // Only the message survives; the original exception type, inner exception and stack trace
        // are not passed on.
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        // The table is disposed before the database object.
        if (dtM03_Contractor != null) dtM03_Contractor.Dispose();
        if (db != null) db.Dispose();
      }
    }

    // 支店一覧取得
    public List<string> GetBranchList(string customer)
    {
      DataBase? db = null;
      System.Data.DataTable? dtM02_Branch = null;

      try
      {
        List<string> lstBranch = [];

        if (!File.Exists(m_Db)) return lstBranch;

        // The customer display name is resolved to its code, and branches are matched on that code
        // rather than on the name.
        string customerCode = GetCustomerCode(customer);

        // DB読込み
        db = new(m_Db);
        db.Connect();
        // Single quotes are doubled so the code fits inside the quoted literal, and a null code is
        // treated as empty. For example O'K becomes F_CustomerCode = 'O''K'.
        string where1 = "F_CustomerCode = '" + (customerCode ?? string.Empty).Replace("'", "''") + "'";
        string orderBy = "F_Code";
        dtM02_Branch = db.GetTable("M02_Branch", where1, orderBy);
        for (int j = 0; j < dtM02_Branch.Rows.Count; j++)
        {
          System.Data.DataRow dr = dtM02_Branch.Rows[j];
          string branch = dr["F_Name"].ToString()!.Replace("\r", "").Replace("\n", "");
          lstBranch.Add(branch);
        }

        return lstBranch;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (dtM02_Branch != null) dtM02_Branch.Dispose();
        if (db != null) db.Dispose();
      }
    }

    /// <summary>
    /// Maps a drawing name to its template file path. First any trailing "_H", or "_H" plus one
    /// character, is cut off. Then the text after the last underscore (or, if there is none, the
    /// last hyphen) is dropped. For example "ABC_12_H" becomes "ABC_12" and then
    /// folder\ABC.Footing.xml. "AB-3" gives folder\AB.Footing.xml because "3" is numeric, while
    /// "AB-X" keeps its suffix and gives folder\AB-X.Footing.xml.
    /// </summary>
    public static string GetFootingFile(string folder, string footingName)
    {
      // 内訳書作成は、図面名称末尾の追加記号を除く
      if (footingName.IndexOf("_H") != -1)
      {
        // The outer check finds "_H" anywhere in the name, but a cut happens only when it sits in
        // the last two characters or directly before the final character. For example "X_H2"
        // becomes "X", while "A_HB12" is left unchanged.
        string hensuu = footingName[^2..];
        if (hensuu == "_H")
          footingName = footingName[..^2];
        else
        {
          hensuu = footingName.Substring(footingName.Length - 3, 2);
          if (hensuu == "_H")
            footingName = footingName[..^3];
        }
      }

      // 末尾の数値を除いたファイル名で作業フォルダを作成
      int cnt = footingName.LastIndexOf("_");
      // A hyphen is used as the separator only when the name has no underscore at all.
      if (cnt == -1) cnt = footingName.LastIndexOf("-");

      if (cnt != -1)
      {
        bool isNum = false;
        // When the name contains any hyphen, the suffix after cnt is dropped only if it is
        // numeric. Without a hyphen, the text after the last underscore is always dropped. With
        // both characters present, the numeric test applies to the text after the underscore.
        if (footingName.LastIndexOf("-") != -1)
        {
          if (Microsoft.VisualBasic.Information.IsNumeric(footingName[(cnt + 1)..])) isNum = true;
          if (isNum)
            return folder + "\\" + footingName[..cnt] + ".Footing.xml";
          else
            return folder + "\\" + footingName + ".Footing.xml";
        }
        else
          return folder + "\\" + footingName[..cnt] + ".Footing.xml";
      }
      else
        return folder + "\\" + footingName + ".Footing.xml";
    }

    // 基礎テンプレートルート取得
    public string GetFootingFolderRoot()
    {
      // Reads the FootingFolder table and trims the last two path segments from each row's F_Nuno
      // value. It returns the first result that exists as a directory, so "C:\T\A\B" yields
      // "C:\T". Rows whose path has fewer than two backslashes are skipped. The Desktop is the
      // fallback when the file, the table or a matching directory is missing.
      System.Data.DataSet? ds = null;
      System.Data.DataTable? dtFooting = null;
      FileStream? fs = null;
      XmlTextReader? xmlReader = null;

      try
      {
        ds = new("Rbf");
        string qXmlFile = FootingFolderFile;
        if (File.Exists(qXmlFile))
        {
          fs = new(qXmlFile, FileMode.Open);
          xmlReader = new(fs);
          // With no resolver, external resources referenced by the XML are not fetched while it is
          // read.
          xmlReader.XmlResolver = null;
          ds.ReadXml(xmlReader);
          // The reader and stream are closed as soon as the data is loaded so the file is not held
          // open. The finally block only closes what is still open after a failure.
          xmlReader.Close();
          fs.Close();
          if (ds.Tables.Contains("FootingFolder"))
          {
            dtFooting = ds.Tables["FootingFolder"]!;
            for (int i = 0; i < dtFooting.Rows.Count; i++)
            {
              string folderFile = dtFooting.Rows[i]["F_Nuno"].ToString()!;
              int index = folderFile.LastIndexOf("\\");
              if (index == -1) continue;
              folderFile = folderFile[..index];
              index = folderFile.LastIndexOf("\\");
              if (index == -1) continue;
              folderFile = folderFile[..index];
              if (Directory.Exists(folderFile)) return folderFile;
            }
          }
        }
        return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (ds != null) ds.Dispose();
        if (dtFooting != null) dtFooting.Dispose();
        if (xmlReader != null && xmlReader.ReadState != ReadState.Closed) xmlReader.Close();
        if (fs != null) fs.Close();
      }
    }

    // 基礎テンプレートフォルダ取得
    public string GetFootingFolder()
    {
      // Uses the object's current contractor company and footing type as the lookup keys.
      return GetFootingFolder(m_ContractorCompany, m_FootingType);
    }

    // 基礎テンプレートフォルダ取得
    public string GetFootingFolder(string contractor, string footingType)
    {
      // Reads the FootingFolder settings XML. It picks a column from the footing type and returns
      // that column from the first row whose F_Contractor equals the contractor. It returns an
      // empty string when the file or a matching row is missing.
      System.Data.DataSet? ds = null;
      FileStream? fs = null;
      XmlTextReader? xmlReader = null;

      try
      {
        ds = new("Rbf");
        string qXmlFile = FootingFolderFile;
        if (File.Exists(qXmlFile))
        {
          fs = new(qXmlFile, FileMode.Open);
          xmlReader = new(fs);
          xmlReader.XmlResolver = null;
          ds.ReadXml(xmlReader);
          xmlReader.Close();
          fs.Close();

          string fieldName = string.Empty;
          // Any footing type other than the three listed, including an empty string, selects the
          // F_Parts column.
          if (footingType == "布基礎")
          {
            fieldName = "F_Nuno";
          }
          else if (footingType == "べた基礎")
          {
            fieldName = "F_Beta";
          }
          else if (footingType == "独立基礎")
          {
            fieldName = "F_Dokuritu";
          }
          else
          {
            fieldName = "F_Parts";
          }

          string filter = "F_Contractor = '" + contractor + "'";

          System.Data.DataRow[] range = ds.Tables["FootingFolder"]!.Select(filter, string.Empty, System.Data.DataViewRowState.CurrentRows);
          // When several rows share the contractor, only the first row in table order is used.
          if (range.Length > 0) return range[0][fieldName].ToString()!;
        }

        return string.Empty;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (ds != null) ds.Dispose();
        if (xmlReader != null && xmlReader.ReadState != ReadState.Closed) xmlReader.Close();
        if (fs != null) fs.Close();
      }
    }

    // 部品型式のフォルダの図面ファイル名のリストを配列で返す
    public List<string> GetFootingList(string folder, string partsType, string filter)
    {
      // Lists the template files in a folder by their names. "全て" accepts every file without
      // loading it. Any other value loads each file into a DrawingPanel and compares its JobInfo
      // PartsType. The filter has the form "key,value|key,value", and every pair must match
      // JobInfo exactly. For example "A,1|B,2" needs A=1 and B=2.
      SYRALIO.DrawingPanel? dp = null;

      try
      {
        List<string> lstName = [];

        if (!Directory.Exists(folder)) return lstName;

        // One panel is created and reused, with Load called once per file, and it is disposed in
        // the finally block.
        dp = new();
        string[] files = Directory.GetFiles(folder, "*.Footing.xml");
        for (int i = 0; i < files.Length; i++)
        {
          if (partsType == "全て")
          {
            lstName.Add(GetFileNameWithoutExt(files[i]));
            continue;
          }

          dp.Load(files[i], false, false);
          if (dp.JobInfo.ContainsKey("PartsType") && dp.JobInfo["PartsType"]!.ToString() == partsType)
          {
            if (filter == string.Empty)
              lstName.Add(GetFileNameWithoutExt(files[i]));
            else
            {
              bool isMatch = true;
              string[] conditions = filter.Split('|');
              for (int j = 0; j < conditions.Length; j++)
              {
                string[] condition = conditions[j].Split(',');
                // Each condition needs a comma; without one, condition[1] throws, and the call
                // ends in an ApplicationException. A missing key counts as a mismatch and stops
                // checking the rest.
                if (!dp.JobInfo.ContainsKey(condition[0]) || dp.JobInfo[condition[0]]!.ToString() != condition[1])
                {
                  isMatch = false;
                  break;
                }
              }
              if (isMatch)
                lstName.Add(GetFileNameWithoutExt(files[i]));
            }
          }
        }

        return lstName;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (dp != null) dp.Dispose();
      }
    }

    // テンプレートファイル一覧取得
    public List<string> GetTemplateList(string folder)
    {
      try
      {
        List<string> lstTemplate = [];
        if (Directory.Exists(folder))
        {
          string[] files = Directory.GetFiles(folder, "*.Footing.xml");
          for (int i = 0; i < files.Length; i++)
          {
            lstTemplate.Add(GetFileNameWithoutExt(files[i]));
          }
        }

        // Names are sorted here, whereas GetFootingList keeps the order returned by
        // Directory.GetFiles.
        lstTemplate.Sort();

        return lstTemplate;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
    }

    // ブロック名称リスト取得
    public List<string> GetBlockPartsList(string fileName)
    {
      System.Data.DataSet? ds = null;
      FileStream? fs = null;
      XmlTextReader? xmlReader = null;

      try
      {
        List<string> lstBlockParts = [];

        if (File.Exists(fileName))
        {
          ds = new("Rbf");
          fs = new(fileName, FileMode.Open);
          xmlReader = new(fs);
          xmlReader.XmlResolver = null;
          ds.ReadXml(xmlReader);
          xmlReader.Close();
          fs.Close();
          // Names are de-duplicated in first-seen order. A file without a BlockParts table returns
          // an empty list.
          if (ds.Tables.Contains("BlockParts"))
          {
            for (int i = 0; i < ds.Tables["BlockParts"]!.Rows.Count; i++)
            {
              System.Data.DataRow dr = ds.Tables["BlockParts"]!.Rows[i];
              if (!lstBlockParts.Contains(dr["F_Name"].ToString()!))
                lstBlockParts.Add(dr["F_Name"].ToString()!);
            }
          }
        }

        return lstBlockParts;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (ds != null) ds.Dispose();
        if (xmlReader != null && xmlReader.ReadState != ReadState.Closed) xmlReader.Close();
        if (fs != null) fs.Close();
      }
    }

    // 主筋名称リスト取得
    public List<string> GetBarPartsList(string fileName, string type, string diameter)
    {
      System.Data.DataSet? ds = null;
      FileStream? fs = null;
      XmlTextReader? xmlReader = null;

      try
      {
        List<string> lstBarParts = [];

        if (File.Exists(fileName))
        {
          ds = new("Rbf");
          fs = new(fileName, FileMode.Open);
          xmlReader = new(fs);
          xmlReader.XmlResolver = null;
          // When the schema file sits in the startup folder, it is loaded before the data so
          // columns take its declared types. Otherwise ReadXml infers the structure.
          string xsdFile = Application.StartupPath + "\\BarParts.xsd";
          if (File.Exists(xsdFile))
            ds.ReadXmlSchema(xsdFile);
          ds.ReadXml(xmlReader);
          xmlReader.Close();
          fs.Close();
          if (ds.Tables.Contains("BarParts"))
          {
            string filter = string.Empty;
            // An empty type or diameter adds no condition. When both are empty the filter is
            // empty, and Select returns every current row.
            if (type != string.Empty) filter = "F_Type = '" + type + "'";
            if (diameter != string.Empty)
            {
              if (filter != string.Empty)
                filter += " AND F_Diameter = '" + diameter + "'";
              else
                filter = "F_Diameter = '" + diameter + "'";
            }

            System.Data.DataRow[] range = ds.Tables["BarParts"]!.Select(filter, string.Empty, System.Data.DataViewRowState.CurrentRows);

            for (int j = 0; j < range.Length; j++)
            {
              string name = range[j]["F_Name"].ToString()!;
              if (!lstBarParts.Contains(name)) lstBarParts.Add(name);
            }
          }
        }

        return lstBarParts;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (ds != null) ds.Dispose();
        if (xmlReader != null && xmlReader.ReadState != ReadState.Closed) xmlReader.Close();
        if (fs != null) fs.Close();
      }
    }

    // ブロック部品取得
    public string GetBlockParts(string fileName, string blockParts)
    {
      System.Data.DataSet? ds = null;
      FileStream? fs = null;
      XmlTextReader? xmlReader = null;

      try
      {
        System.Text.StringBuilder sb = new();
        if (File.Exists(fileName))
        {
          ds = new("Rbf");
          fs = new(fileName, FileMode.Open);
          xmlReader = new(fs);
          xmlReader.XmlResolver = null;
          string xsdFile = Application.StartupPath + "\\BlockParts.xsd";
          if (File.Exists(xsdFile))
            ds.ReadXmlSchema(xsdFile);
          ds.ReadXml(xmlReader);
          xmlReader.Close();
          fs.Close();
          // Rows for the named block are sorted by F_Order and joined as "parts,quantity" pairs
          // separated by "|". For example, rows (P1,2) and (P2,4) give "P1,2|P2,4", and no match
          // gives an empty string.
          string filter = "F_Name = '" + blockParts + "'";
          string sort = "F_Order";
          // Unlike the list methods, there is no check for the BlockParts table, so a file without
          // it ends in an ApplicationException.
          System.Data.DataRow[] range = ds.Tables["BlockParts"]!.Select(filter, sort, System.Data.DataViewRowState.CurrentRows);
          for (int i = 0; i < range.Length; i++)
          {
            sb.Append(range[i]["F_Parts"] + ",");
            sb.Append(range[i]["F_Quantity"]);
            if (i < range.Length - 1)
              sb.Append("|");
          }
        }
        return sb.ToString();
      }
      catch (Exception ex)
      {
        // The class and method name are appended to the message to show where the failure
        // happened.
        throw new ApplicationException(ex.Message + "(" + m_ClassName + ".GetBlockParts)");
      }
      finally
      {
        if (ds != null) ds.Dispose();
        if (xmlReader != null && xmlReader.ReadState != ReadState.Closed) xmlReader.Close();
        if (fs != null) fs.Close();
      }
    }

    /// <summary>
    /// Returns the named base lines that cross the given unit, sorted with LineSortComparer.
    /// Unnamed base lines are never included. A NaN coordinate from GetCrossPoint is treated as no
    /// crossing.
    /// </summary>
    public List<SYRALIO.LineObject> GetCrossBaseLines(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit)
    {
      List<SYRALIO.LineObject> lstBaseLines = [];

      for (int i = 0; i < dp.BaseLines.Count; i++)
      {
        if (dp.BaseLines[i].Name == string.Empty) continue;

        SYRALIO.LineObject baseLine = dp.BaseLines[i];
        PointF point = baseLine.GetCrossPoint(unit, false);

        // Equals is used because float.NaN.Equals(float.NaN) is true, while NaN == NaN is always
        // false.
        if (point.X.Equals(float.NaN) || point.Y.Equals(float.NaN)) continue;

        lstBaseLines.Add(baseLine);
      }

      SYRALIO.LineSortComparer comparer = new();
      lstBaseLines.Sort(comparer);

      return lstBaseLines;
    }

    /// <summary>
    /// Returns the lines marked IsOutside that lie in no outline polygon, each copied as a new
    /// LineObject built from its start and end, and sorted. Any failure returns an empty list
    /// instead of throwing.
    /// </summary>
    public List<SYRALIO.LineObject> GetOutlines(SYRALIO.DrawingPanel dp, bool isBeam)
    {
      List<SYRALIO.PolygonObject> lstOutline = [];

      try
      {
        List<SYRALIO.LineObject> lstTemp = [];

        lstOutline = GetOutlinePolygons(dp, isBeam);

        string[] layer;
        // Both the specific layer and Integrated are scanned here, whereas GetOutlinePolygons
        // builds its polygons from only one of the two.
        if (isBeam)
          layer = [LayerEnum.Beam.ToString(), LayerEnum.Integrated.ToString()];
        else
          layer = [LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString()];
        for (int i = 0; i < dp.Lines.Count; i++)
        {
          if (layer.Contains(dp.Lines[i].Layer))
          {
            SYRALIO.LineObject line = dp.Lines[i];
            if (!line.Info.ContainsKey("IsOutside"))
              continue;

            bool isInclude = false;
            for (int j = 0; j < lstOutline.Count; j++)
            {
              SYRALIO.PolygonObject polygon = lstOutline[j];
              if (polygon.Contains(line))
              {
                isInclude = true;
                break;
              }
            }
            if (!isInclude)
              lstTemp.Add(new(line.Start, line.End));
          }
        }

        SYRALIO.LineSortComparer comparer = new();
        lstTemp.Sort(comparer);

        return lstTemp;
      }
      catch
      {
        return [];
      }
      finally
      {
        lstOutline = null!;
      }
    }

    /// <summary>
    /// Builds closed outline polygons from the lines on one layer. Only lines marked IsOutside
    /// qualify, and only if the search finds other lines at both their Left and Right points. Each
    /// pass sorts the remaining lines and chains from the first one through CollectVertex, which
    /// consumes the lines it reaches. Any failure returns an empty list.
    /// </summary>
    public List<SYRALIO.PolygonObject> GetOutlinePolygons(SYRALIO.DrawingPanel dp, bool isBeam)
    {
      List<SYRALIO.LineObject> lstUnit = [];

      try
      {
        // Caps the chaining loop at 999 passes. Going past the cap returns an empty list rather
        // than a partial set of polygons.
        int maxLeap = 999;
        int leap = 0;
        List<SYRALIO.PolygonObject> lstOutline = [];

        int beamCount = 0;
        int baseCount = 0;
        int integCount = 0;
        for (int i = 0; i < dp.Lines.Count; i++)
        {
          if (dp.Lines[i].Layer == LayerEnum.Beam.ToString())
            beamCount++;
          else if (dp.Lines[i].Layer == LayerEnum.Base.ToString())
            baseCount++;
          else if (dp.Lines[i].Layer == LayerEnum.Integrated.ToString())
            integCount++;
        }
        // The specific layer is used when it has any lines; otherwise the method falls back to
        // Integrated.
        string[] layer = null!;
        if (isBeam)
        {
          if (beamCount > 0)
            layer = [LayerEnum.Beam.ToString()];
          else
            layer = [LayerEnum.Integrated.ToString()];
        }
        else
        {
          if (baseCount > 0)
            layer = [LayerEnum.Base.ToString()];
          else
            layer = [LayerEnum.Integrated.ToString()];
        }

        for (int i = 0; i < dp.Lines.Count; i++)
        {
          if (!layer.Contains(dp.Lines[i].Layer)) continue;

          SYRALIO.LineObject line1 = dp.Lines[i];
          SYRALIO.Lines lstLine1 = dp.Lines.SearchByPoint(layer, line1.Left, true, line1);
          SYRALIO.Lines lstLine2 = dp.Lines.SearchByPoint(layer, line1.Right, true, line1);
          if (lstLine1.Count == 0 || lstLine2.Count == 0) continue;

          if (line1.Info.ContainsKey("IsOutside"))
            lstUnit.Add(line1);
        }

        if (lstUnit.Count > 0)
        {
          while (lstUnit.Count > 0)
          {
            leap++;
            if (leap > maxLeap)
              return [];

            // The list is re-sorted on each pass so that each chain starts from the first
            // remaining line in comparer order.
            SYRALIO.LineSortComparer comparer = new();
            lstUnit.Sort(comparer);

            List<PointF> lstVertex = [];
            SYRALIO.LineObject first = lstUnit[0];
            lstVertex.Add(first.Left);
            // CollectVertex removes every line it visits from lstUnit, and that is what ends the
            // while loop. The Remove of first afterwards covers the case where the walk never came
            // back to it.
            CollectVertex(lstUnit, lstVertex, first, first.Right);
            lstUnit.Remove(first);

            PointF[] vertex = [.. lstVertex];

            // Results with three or fewer vertices are dropped, because a closed right-angled
            // outline needs at least four corners.
            if (vertex.Length > 3)
            {
              SYRALIO.PolygonObject polygon = new(vertex);
              lstOutline.Add(polygon);
            }
          }
        }

        return lstOutline;
      }
      catch
      {
        return [];
      }
      finally
      {
        lstUnit = null!;
      }
    }

    /// <summary>
    /// Returns the first polygon on the Outline layer, or null when there is none, so callers must
    /// check for null.
    /// </summary>
    public SYRALIO.PolygonObject GetOutline(SYRALIO.DrawingPanel dp)
    {
      SYRALIO.Polygons polygons = dp.Polygons.SearchByLayer(LayerEnum.Outline.ToString());
      if (polygons.Count > 0)
        return polygons[0];
      else
        return null!;
    }

    // 図形外周の面積用配列を作成する
    private void CollectVertex(List<SYRALIO.LineObject> lstOutline, List<PointF> lstVertex, SYRALIO.LineObject current, System.Drawing.PointF point)
    {
      try
      {
        // Finds the lines, other than current, that have an endpoint exactly at point. Each found
        // line is removed before the method recurses into it, so no line is walked twice.
        List<SYRALIO.LineObject> resultLines = lstOutline.FindAll(l => !l.Equals(current) && (l.Start == point || l.End == point));
        if (resultLines.Count == 0) return;
        for (int i = 0; i < resultLines.Count; i++)
        {
          SYRALIO.LineObject resultLine = resultLines[i];
          lstOutline.Remove(resultLine);
          // A vertex is recorded only where the direction changes. Collinear pieces add nothing,
          // so a straight run split into several lines counts as one side. For the rectangle
          // (0,0)-(10,0)-(10,5)-(0,5), the corners are added in that order. When the walk returns
          // to (0,0), the point equals lstVertex[0] and the walk stops.
          if (resultLine.IsHorizontal != current.IsHorizontal)
          {
            // This return ends only the current recursion level. Callers higher up still continue
            // through their remaining resultLines.
            if (point.Equals(lstVertex[0]))
            {
              // 座標配列が締まったので終了
              return;
            }
            else
            {
              // 1つ前のユニットを直角に繋げるためリストに追加する
              lstVertex.Add(point);
            }
          }
          // 次の接続部があるユニットに対して接続部を確認
          if (resultLine.Start.Equals(point))
            CollectVertex(lstOutline, lstVertex, resultLine, resultLine.End);
          else
            CollectVertex(lstOutline, lstVertex, resultLine, resultLine.Start);
        }
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
    }

    /// <summary>
    /// Returns all lines whose layer is one of the given names, in drawing order.
    /// </summary>
    public List<SYRALIO.LineObject> GetUnits(SYRALIO.DrawingPanel dp, string[] layer)
    {
      List<SYRALIO.LineObject> lstUnit = [];
      for (int i = 0; i < dp.Lines.Count; i++)
      {
        if (layer.Contains(dp.Lines[i].Layer)) lstUnit.Add(dp.Lines[i]);
      }
      return lstUnit;
    }

    // 図面で使用している識別タグを取得
    public List<string> GetUsedUnit(SYRALIO.DrawingPanel dp)
    {
      // Collects the distinct tags of lines on the six unit layers, in order of first appearance.
      // The break stops checking the layer names once one matches.
      List<string> lstTag = [];

      // 対象レイヤ
      string[] layer = ["Integrated", "Beam", "Base", "IntegratedType", "BeamType", "BaseType"];
      for (int i = 0; i < dp.Lines.Count; i++)
      {
        for (int j = 0; j < layer.Length; j++)
        {
          if (dp.Lines[i].Layer != layer[j]) continue;

          SYRALIO.LineObject unit = dp.Lines[i];
          if (!lstTag.Contains(unit.Tag)) lstTag.Add(unit.Tag);
          break;
        }
      }

      return lstTag;
    }

    // 識別タグ色を取得
    public Color GetUnitColor(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit, string exceptColor)
    {
      // If another line on the unit's layer already has the unit's non-empty tag, its colour is
      // reused. Otherwise the method collects the colours of the other lines on that layer. It
      // then returns the first colour from SYRALIO.Dxf.GetColor that is neither excluded nor in
      // use, or Black when none is left.
      List<SYRALIO.ColorEnum> lstColor = [];

      try
      {
        // 引き出し線
        string[] layer = [unit.Layer];
        SYRALIO.Lines lstBaseLine = dp.Lines.SearchByLayer(layer);
        for (int i = 0; i < lstBaseLine.Count; i++)
        {
          if (lstBaseLine[i].Equals(unit)) continue;

          // 継ぎ足しのための処理
          SYRALIO.LineObject guide = lstBaseLine[i];
          if (guide.Tag != string.Empty && guide.Tag == unit.Tag)
          {
            return guide.Color;
          }

          // 最初に見つかった色を色リストから除外する
          Color objColor = guide.Color;
          // 未認識色をRGB値でColor構造体に変換する
          if (!objColor.IsNamedColor) objColor = ColorTranslator.FromHtml("0x" + objColor.Name);
          if (objColor.IsNamedColor)
          {
            string name = objColor.Name;
            // Fuchsia and Magenta share one ARGB value, and the name is mapped to Magenta so it
            // can parse as that enum value.
            if (name == "Fuchsia") name = "Magenta";
            if (Enum.TryParse(name, true, out SYRALIO.ColorEnum color))
            {
              if (!lstColor.Contains(color)) lstColor.Add(color);
            }
          }
        }

        // 使用しない色
        string[] except = exceptColor.Split(',');

        // 選択しない色
        int colorLength = Enum.GetNames(typeof(SYRALIO.ColorEnum)).Length;
        // Indexes run from 0 to one less than the number of ColorEnum names. A name from GetColor
        // that does not parse as ColorEnum makes Enum.Parse throw.
        for (int i = 0; i < colorLength; i++)
        {
          string dxfColor = SYRALIO.Dxf.GetColor(i).ToString();
          if (except.Contains(dxfColor)) continue;

          object objColor = Enum.Parse(typeof(SYRALIO.ColorEnum), dxfColor);
          if (!lstColor.Contains((SYRALIO.ColorEnum)objColor))
          {
            // 見つかった色をColor構造体に変換する
            return Color.FromName(objColor.ToString()!);
          }
        }

        return Color.Black;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        lstColor = null!;
      }
    }

    // ラインの接続タイプを取得
    public UnitJointEnum GetUnitJointType(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit, PointF point, string[] layer)
    {
      // The order of the checks decides the result: the first predicate that matches wins. For
      // example, a point that would pass both the T test and the corner test is reported as T.
      try
      {
        // 外周線接続(貫通十字)
        if (IsPenetratingCrossPoint(dp, unit, point, layer)) return UnitJointEnum.PenetratingCross;
        // 十字
        else if (IsCrossPoint(dp, unit, point, layer)) return UnitJointEnum.Cross;
        // 3差路
        else if (Is3JPoint(dp, unit, point, layer)) return UnitJointEnum.Three;
        // T字
        else if (IsTCrossPoint(dp, unit, point, layer)) return UnitJointEnum.T;
        // L字
        else if (IsCornerPoint(dp, unit, point, layer)) return UnitJointEnum.Corner;
        // 端部
        else if (IsEndPoint(dp, unit, point, layer)) return UnitJointEnum.End;
        // 直接続
        else if (IsStraightJointPoint(dp, unit, point, layer)) return UnitJointEnum.Straight;
        return UnitJointEnum.None;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message + "(" + m_ClassName + ".GetUnitJointType)");
      }
    }

    // ユニットの直接続点かを返す
    public bool IsStraightJointPoint(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit, PointF point, string[] layer)
    {
      // Returns true only when point is one of the unit's own ends and a search on the opposite
      // side finds a line. For a horizontal unit at its Left end, that is SearchIndexByRight at
      // the same point. Any other point returns false.
      if (unit.IsHorizontal)
      {
        if (point.Equals(unit.Left))
        {
          if (dp.Lines.SearchIndexByRight(layer, point) != -1) return true;
        }
        else if (point.Equals(unit.Right))
        {
          if (dp.Lines.SearchIndexByLeft(layer, point) != -1) return true;
        }
      }
      else
      {
        if (point.Equals(unit.Bottom))
        {
          if (dp.Lines.SearchIndexByTop(layer, point) != -1) return true;
        }
        else if (point.Equals(unit.Top))
        {
          if (dp.Lines.SearchIndexByBottom(layer, point) != -1) return true;
        }
      }
      return false;
    }

    // ユニットの端部かを返す
    public bool IsEndPoint(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit, PointF point, string[] layer)
    {
      // An end point needs all three searches other than along the unit's own direction to return
      // -1, and the point must also fail the T-junction test. A point that is not one of the
      // unit's ends returns false.
      if (unit.IsHorizontal)
      {
        if (point.Equals(unit.Left))
        {
          int index = dp.Lines.SearchIndexByRight(layer, point);
          int indexBottom = dp.Lines.SearchIndexByBottom(layer, point);
          int indexTop = dp.Lines.SearchIndexByTop(layer, point);
          if (index == -1 && indexBottom == -1 && indexTop == -1)
          {
            if (!IsTCrossPoint(dp, unit, point, layer))
              return true;
          }
        }
        else if (point.Equals(unit.Right))
        {
          int index = dp.Lines.SearchIndexByLeft(layer, point);
          int indexBottom = dp.Lines.SearchIndexByBottom(layer, point);
          int indexTop = dp.Lines.SearchIndexByTop(layer, point);
          if (index == -1 && indexBottom == -1 && indexTop == -1)
          {
            if (!IsTCrossPoint(dp, unit, point, layer))
              return true;
          }
        }
      }
      else
      {
        if (point.Equals(unit.Bottom))
        {
          int indexRight = dp.Lines.SearchIndexByRight(layer, point);
          int indexLeft = dp.Lines.SearchIndexByLeft(layer, point);
          int indexTop = dp.Lines.SearchIndexByTop(layer, point);
          if (indexRight == -1 && indexLeft == -1 && indexTop == -1)
          {
            if (!IsTCrossPoint(dp, unit, point, layer))
              return true;
          }
        }
        else if (point.Equals(unit.Top))
        {
          int indexRight = dp.Lines.SearchIndexByRight(layer, point);
          int indexLeft = dp.Lines.SearchIndexByLeft(layer, point);
          int indexBottom = dp.Lines.SearchIndexByBottom(layer, point);
          if (indexRight == -1 && indexLeft == -1 && indexBottom == -1)
          {
            if (!IsTCrossPoint(dp, unit, point, layer))
              return true;
          }
        }
      }
      return false;
    }

    // ユニットのコーナー点かを返す
    public bool IsCornerPoint(SYRALIO.DrawingPanel dp, SYRALIO.LineObject unit, PointF point, string[] layer)
    {
      // A corner needs no line continuing straight on and exactly one of the two perpendicular
      // searches to find a line. Because && binds tighter than ||, the condition is an exclusive
      // or. For example, a bottom hit with no top hit is a corner, while hits on both sides are
      // not.
      if (unit.IsHorizontal)
      {
        if (point.Equals(unit.Left))
        {
          if (dp.Lines.SearchIndexByRight(layer, point) == -1)
          {
            int indexBottom = dp.Lines.SearchIndexByBottom(layer, point);
            int indexTop = dp.Lines.SearchIndexByTop(layer, point);
            if (indexBottom != -1 && indexTop == -1 || indexBottom == -1 && indexTop != -1)
              return true;
          }
        }
        else if (point.Equals(unit.Right))
        {
          if (dp.Lines.SearchIndexByLeft(layer, point) == -1)
          {
            int indexBottom = dp.Lines.SearchIndexByBottom(layer, point);
            int indexTop = dp.Lines.SearchIndexByTop(layer, point);
            if (indexBottom != -1 && indexTop == -1 || indexBottom == -1 && indexTop != -1)
              return true;
          }
        }
      }
      else
      {
        if (point.Equals(unit.Bottom))
        {
          if (dp.Lines.SearchIndexByTop(layer, point) == -1)
          {
            int indexRight = dp.Lines.SearchIndexByRight(layer, point);
            int indexLeft = dp.Lines.SearchIndexByLeft(layer, point);
            if (indexRight != -1 && indexLeft == -1 || indexRight == -1 && indexLeft != -1)
              return true;
          }
        }
        else if (point.Equals(unit.Top))
        {
          if (dp.Lines.SearchIndexByBottom(layer, point) == -1)
          {
            int indexRight = dp.Lines.SearchIndexByRight(layer, point);
            int indexLeft = dp.Lines.SearchIndexByLeft(layer, point);
            if (indexRight != -1 && indexLeft == -1 || indexRight == -1 && indexLeft != -1)
              return true;
          }
        }
      }
      return false;
    }
  }
}
