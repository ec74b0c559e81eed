/*
 * Shows a trial and registration dialog that ties a license to one machine and one application
 * name. An installation key is built from MD5 hashes of the baseboard serial, the processor ID and
 * the application name. A product key is accepted when it equals another MD5-derived string of
 * that installation key. Trial runs are counted in a DES-encrypted file under the user's
 * application-data folder, named after the application. On load the dialog either sets
 * DialogResult to OK for a registered copy, or decrements the run counter and makes itself
 * visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;  //for picking apart CPUID
using System.Security.Cryptography;    //for encoding and decoding Registration Information.
using System.Text;
using System.Windows.Forms;

namespace Assembly
{public class RegDlg : Form
	{
	private Label label1;
	private TextBox appname;
	private Label label2;
	private Label label4;
	private TextBox instkey;
	private TextBox productkey;
	private Label label5;
	private Button button1;
	private TextBox daysleft;
	private GroupBox groupBox1;
	private Label label7;
	private Label label6;
	private LinkLabel alink;
    private Label label9;
    private Label label8;
    private Label label10;
    private GroupBox groupBox2;
    private Label label3;
    private Label label11;
    private Button ok;
    private LinkLabel maillink;
    private LinkLabel formlink;
    private Label label12;
    private LinkLabel homelink;

    private IContainer components = null;

    /// <summary>
    /// shoplink is what alink opens. The installation key shown here comes from genInstKey, so
    /// constructing the dialog runs WMI hardware queries.
    /// </summary>
    public RegDlg(string _app_name, string shoplink)
    {
      InitializeComponent();
      link = shoplink;
      app_name = _app_name;
      instkey.Text = genInstKey(app_name);
      appname.Text = app_name;
    }

    // Test if running as trial
    public bool IsTrial
    {
      // Negation of checkKeys, so the key file is re-read on every access.
      get
      {
        if (checkKeys())
          return false;
        else
          return true;
      }
    }

    // Test if user is allowed to continue
    public bool CanGo
    {
      // Remaining runs are checked first, so the key file is read only when the count is zero. A
      // missing or rejected runs file also counts as zero.
      get
      {
        if (getRunsFileDays()>0)
          return true;
        else
        {
          if (checkKeys())
            return true;
          else
            return false;
        }
      }
    }
    ////////////////////////////////////////////////////////////////////////////
    // Private section
    ////////////////////////////////////////////////////////////////////////////

    private string link = null;
    /// <summary>
    /// Used as the runs-file name under the application-data folder, so it must be a valid file
    /// name.
    /// </summary>
    private string app_name = null;

    // Get MotherBoard Serial Number
    private string GetMBSN()
    {
      // "none" stays when the query fails or yields no board. It is still hashed, so a failing
      // query gives a stable key rather than an error.
      string str = "none";

      try
      {
        ManagementClass managementClass = new ManagementClass("Win32_BaseBoard");
        ManagementObjectCollection instances = managementClass.GetInstances();
        ManagementObjectCollection.ManagementObjectEnumerator enumerator = instances.GetEnumerator();
        // Only the first baseboard is read. If there is none, Current throws, the catch swallows
        // it and "none" is returned.
        enumerator.MoveNext();
        str = enumerator.Current.Properties["SerialNumber"].Value.ToString();
      }
      catch (Exception)
      {
      }
      return str;
    }

    // Get CPU Serial Number
    private string GetCPUID()
    {
      string str = "none";
      try
      {
        ManagementClass managementClass = new ManagementClass("Win32_Processor");
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementObject managementObject in instances)
        {
          // Keeps the first processor's ID; later processors are skipped once str has changed.
          if (str == "none")
          {
            str = managementObject.Properties["ProcessorId"].Value.ToString();
          }
        }
      }
      catch (Exception)
      {
      }
      return str;
    }

    // Generate unique installation key
    private string genInstKey(string applicationname)
    {
      string str = "";
      str += GetMBSN();
      str += GetCPUID();
      str += applicationname;
      // Produces 12 uppercase hex characters: 2 from the hash of the name alone, then 10 from the
      // hash of board + CPU + name. Each MD5 string is 32 characters, so both Substring calls are
      // always in range.
      string strinstkey = getHash(applicationname).Substring(0, 2) + getHash(str).Substring(0, 10);
      return strinstkey;
    }

    // MD5 hash
    private string getHash(string text)
    {
      // The bytes depend on Encoding.Default, so names with non-ASCII characters hash according to
      // that encoding.
      byte[] bytes = Encoding.Default.GetBytes(text);
      byte[] hash = null;
      HashAlgorithm hashAlgorithm = MD5.Create();
      // The 16-byte MD5 result becomes 32 hex digits, two per byte via "X2".
      hash = hashAlgorithm.ComputeHash(bytes);
      StringBuilder stringBuilder = new StringBuilder();
      if (hash != null)
      {
        foreach (byte num in hash)
          stringBuilder.Append(num.ToString("X2"));
      }
      return stringBuilder.ToString();
    }

    // DES encryption
    private string encrypt(string txt, string pass)
    {
      // Output is the hex of the IV followed by the ciphertext. DES uses an 8-byte IV, so the
      // first 16 hex characters are the IV. Example: 10 bytes of text pad to 16, giving 8 + 16 =
      // 24 bytes, which is 48 hex characters. Because a fresh algorithm instance supplies a new
      // IV, the same text encrypts differently each time.
      SymmetricAlgorithm symmetricAlgorithm = SymmetricAlgorithm.Create("DES");
      byte[] bytes = Encoding.Default.GetBytes(txt);
      symmetricAlgorithm.Key = generateKey(pass, symmetricAlgorithm);
      byte[] buffer = symmetricAlgorithm.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
      byte[] iv = symmetricAlgorithm.IV;
      byte[] numArray = new byte[iv.Length + buffer.Length];
      iv.CopyTo(numArray, 0);
      buffer.CopyTo(numArray, iv.Length);
      symmetricAlgorithm.Clear();
      StringBuilder stringBuilder = new StringBuilder();
      if (numArray != null)
      {
        foreach (byte num in numArray)
          stringBuilder.Append(num.ToString("X2"));
      }
      return stringBuilder.ToString();
    }
    //DES decryption
    private string decrypt(string txt, string pass)
    {
      SymmetricAlgorithm symmetricAlgorithm = SymmetricAlgorithm.Create("DES");
      // Reads hex pairs back into bytes and ignores an odd trailing character. A non-hex pair
      // throws FormatException here; callers catch it.
      byte[] buffer1 = new byte[txt.Length / 2];
      byte[] buffer2 = null;
      for (int index = 0; index < txt.Length / 2; ++index)
      {
        string s = txt[2 * index].ToString() + txt[2 * index + 1];
        buffer1[index] = Convert.ToByte(s, 16);
      }
      symmetricAlgorithm.Key = generateKey(pass, symmetricAlgorithm);
      // BlockSize is 64 bits, so the first 8 bytes are taken as the IV, matching the layout
      // encrypt writes.
      int length = symmetricAlgorithm.BlockSize / 8;
      byte[] destinationArray = new byte[length];
      Array.Copy(buffer1, destinationArray, length);
      symmetricAlgorithm.IV = destinationArray;
      try
      {
        // A wrong key or corrupt padding is swallowed, which makes the result an empty string.
        buffer2 = symmetricAlgorithm.CreateDecryptor().TransformFinalBlock(buffer1, length, buffer1.Length - length);
      }
      catch (CryptographicException)
      {
      }
      StringBuilder stringBuilder = new StringBuilder();
      if (buffer2 != null)
        stringBuilder.Append(Encoding.Default.GetChars(buffer2));
      return stringBuilder.ToString();
    }

    // Generate key for encryption
    private byte[] generateKey( string pass, SymmetricAlgorithm sa)
    {
      // DES's largest legal key is 64 bits (8 bytes). pass is doubled until its encoded length
      // reaches 8, then truncated. Example: "Int32" is 5 bytes, doubles to 10, and the key is its
      // first 8 bytes.
      int length = sa.LegalKeySizes[0].MaxSize / 8;
      byte[] bytes;
      while (true)
      {
        bytes = Encoding.Default.GetBytes(pass);
        if (bytes.Length < length)
          pass += pass;
        else
          break;
      }
      byte[] destinationArray = new byte[length];
      Array.Copy(bytes, destinationArray, length);
      return destinationArray;
    }

    // Read data from file
    private _Data getFileData(string path)
    {
      // Returns the Days, InstKey and ModDate fields, or null on any failure: missing file, bad
      // hex, or failed decryption.
      string seritem = null;
      try
      {
        using (StreamReader streamReader = new StreamReader(path))
        {

          seritem = streamReader.ReadToEnd();
          if (seritem != null)
          {
            seritem = decrypt(seritem, "Int32");
            string[] strArray =
              seritem.Split(new char[1] { '~' });

            // An empty decrypt result splits into one element, so index 1 throws and the catch
            // returns null. Fields past the third are ignored.
            _Data _data = new _Data() { { "Days", strArray[0] }, { "InstKey", strArray[1] }, { "ModDate", strArray[2] }};

            return _data;
          }
        }
      }
      catch (Exception)
      {
        return null;
      }
      return null;
    }

    // additional validation for runs file
    private bool checkFile( string path, string instkey)
    {
      // Accepts the runs file only if it decrypts and has three fields, its recorded time matches
      // the file's last write time, and its installation key matches this machine's.
      string seritem = null;
      try
      {
        using (StreamReader streamReader = new StreamReader(path))
        {

          seritem = streamReader.ReadToEnd();
          if (seritem != null)
          {
            seritem = decrypt(seritem, "Int32");
            string[] strArray =
              seritem.Split(new char[1] { '~' });

            _Data _data = new _Data() { { "Days", strArray[0] }, { "InstKey", strArray[1] }, { "ModDate", strArray[2] } };

            FileInfo fi = new FileInfo(path);
            // Compares down to the minute and not the seconds. makeFile captures DateTime.Now
            // before the file is written, so the two times differ slightly. Convert.ToDateTime
            // uses the current culture, the same one ToString used when writing.
            if ((Convert.ToDateTime(_data["ModDate"]).Year != fi.LastWriteTime.Year) ||
               (Convert.ToDateTime(_data["ModDate"]).Month != fi.LastWriteTime.Month) ||
               (Convert.ToDateTime(_data["ModDate"]).Day != fi.LastWriteTime.Day) ||
               (Convert.ToDateTime(_data["ModDate"]).Hour != fi.LastWriteTime.Hour) ||
               (Convert.ToDateTime(_data["ModDate"]).Minute != fi.LastWriteTime.Minute))
              return false;

            // A runs file copied from another machine or application carries a different key and
            // is rejected.
            if (_data["InstKey"] != instkey)
              return false;
          }
        }
      }
      catch (Exception)
      {
       // A missing file lands here, so no runs file means zero remaining runs.
       return false;
      }
      return true;
    }

    // Make DES encrypted string from given variables data for runs file
    private string makeFileText(int days, string instkey, DateTime modification)
    {
      string str = "";
      // Plain text is "days~instkey~time". Example: 5 runs gives "5~<12-char
      // key>~<DateTime.ToString()>" before encryption with the same pass string that getFileData
      // and checkFile use.
      str = str + days.ToString() + "~";
      str = str + instkey + "~";
      str += modification.ToString();
      return this.encrypt(str, "Int32");
    }

    // Make a runs file
    private void makeFile(string path, int days, string instkey, DateTime modification)
    {
      // FileMode.Create creates or truncates the file. If opening throws, the exception leaves
      // this method, because the constructor sits outside the try.
      FileStream fileStream = new FileStream(path, FileMode.Create);
      try
      {
        using (StreamWriter streamWriter = new StreamWriter(fileStream))
        {
          streamWriter.Write(makeFileText(days, instkey, modification));
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        fileStream.Close();
      }
    }

    // Make a key owner valid from installation key
    private string generateKey(string _instkey)
    {
      // This overload differs from the byte[] one above. The valid product key is the first 12
      // uppercase hex characters of the MD5 of "Int16" + installation key + "Int32".
      return getHash("Int16" + _instkey + "Int32").Substring(0, 12);
    }

    // Check validity of product key and installation key
    private bool checkKeys()
    {
       string seritem = null;

       string readinstkey = null;

      //get key
      try
      {
        // The key file sits in the application base directory. If it is missing or unreadable,
        // readinstkey stays null and can never match.
        using (StreamReader streamReader = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "key"))
        {

          readinstkey = streamReader.ReadToEnd();
        }
      }
      catch (Exception)
      {
      }

      seritem = genInstKey(app_name);
      // An exact, case-sensitive match is required, so a trailing newline or lowercase hex in the
      // file fails.
      if (readinstkey == generateKey(seritem))
          return true;
        else
          return false;
    }

    // run files operations
    private bool checkRunsFile()
    {
      string path = null;
      string instkey = null;
      instkey = genInstKey(app_name);
      // The same path is rebuilt in getRunsFileDays and setRunsFileDays; all three must agree.
      path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + app_name;
      return checkFile(path, instkey);
    }

    private int getRunsFileDays()
    {
      if (checkRunsFile())
      {
        // The file is read and decrypted again after checkRunsFile has validated it.
        return Convert.ToInt32(getFileData(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + app_name)["Days"]);
      }
      else
      {
        return 0;
      }
    }

    private void setRunsFileDays(int days)
    {
      FileInfo fi = new System.IO.FileInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + app_name);
      // Only an already valid runs file is rewritten; this method never creates one.
      if (!checkRunsFile())      
        return;               
               
      // The new DateTime.Now becomes the ModDate that checkFile later compares to the write time.
      makeFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + app_name, days, genInstKey(app_name), DateTime.Now);      
    }

    // Make key file
    private void makeKeyFile()
    {
      // Stores the typed text as-is, replacing any existing key file.
      FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "key", FileMode.Create);
      try
      {
        using (StreamWriter streamWriter = new StreamWriter(fileStream))
        {
          streamWriter.Write(productkey.Text);
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        fileStream.Close();
      }
    }
    ////////////////////////////////////////////////////////////////////////////
    // Private Events
    ////////////////////////////////////////////////////////////////////////////
    private void homelink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try { Program.Open("http://shop.example"); }
      catch (Exception) { }
    }

    private void formlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try { Program.Open("http://shop.example/formularz"); }
      catch (Exception) { }
    }

    private void maillink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try { Program.Open("mailto:biuro@shop.example?subject=Zamówienie produktu"); }
      catch (Exception) { }
    }

    private void alink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // link is the shoplink passed to the constructor.
      try { Program.Open(link); }
      catch (Exception) { }
    }

    private void RegDlg_Load(object sender, EventArgs e)
    {
      if (checkKeys())
      {
        // Opacity is still 0 from InitializeComponent, so a registered copy never shows the
        // dialog.
        DialogResult = DialogResult.OK;
      }
      else
      {
        // Each load uses up one run. Example: a stored 5 is rewritten as 4, and 4 is then
        // displayed. Each getRunsFileDays call re-reads and decrypts the file.
        if (getRunsFileDays() > 0)
          setRunsFileDays(getRunsFileDays()-1);


        // Raises the opacity from the 0 set in InitializeComponent so the trial dialog becomes
        // visible.
        Opacity = 100;
        daysleft.Text = "Pozostała liczba testowych uruchomień programu : " + getRunsFileDays();
      }
    }

    private void button1_Click(object sender, EventArgs e)
    {
      // The key is written before it is checked, so a rejected entry still replaces any earlier
      // key file.
      makeKeyFile();
      if (checkKeys())
      {
        MessageBox.Show("Wprowadzono poprawny klucz produktu", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else
        MessageBox.Show("Wprowadzony klucz produktu nie jest prawdłowy", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets Opacity to 0 and hides the control box, so the Ok button, whose DialogResult is OK, is
    /// the way to close.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegDlg));
      this.label1 = new System.Windows.Forms.Label();
      this.appname = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.instkey = new System.Windows.Forms.TextBox();
      this.productkey = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.button1 = new System.Windows.Forms.Button();
      this.daysleft = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.maillink = new System.Windows.Forms.LinkLabel();
      this.formlink = new System.Windows.Forms.LinkLabel();
      this.label12 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.alink = new System.Windows.Forms.LinkLabel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.ok = new System.Windows.Forms.Button();
      this.homelink = new System.Windows.Forms.LinkLabel();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(5, 14);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(198, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Jest to demonstracyjna wersja aplikacji : ";
      // 
      // appname
      // 
      this.appname.BackColor = System.Drawing.Color.White;
      this.appname.Location = new System.Drawing.Point(209, 7);
      this.appname.Name = "appname";
      this.appname.ReadOnly = true;
      this.appname.Size = new System.Drawing.Size(242, 20);
      this.appname.TabIndex = 1;
      this.appname.TabStop = false;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 338);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(481, 33);
      this.label2.TabIndex = 2;
      this.label2.Text = "Dla tego komputera został wygenerowowany unikatowy klucz, który będzie konieczny przy rejestracji oprogramowania.";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label4.Location = new System.Drawing.Point(11, 381);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(166, 13);
      this.label4.TabIndex = 4;
      this.label4.Text = "Unikatowy klucz instalacji : ";
      // 
      // instkey
      // 
      this.instkey.BackColor = System.Drawing.Color.White;
      this.instkey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.instkey.Location = new System.Drawing.Point(174, 374);
      this.instkey.Name = "instkey";
      this.instkey.ReadOnly = true;
      this.instkey.Size = new System.Drawing.Size(315, 20);
      this.instkey.TabIndex = 3;
      // 
      // productkey
      // 
      this.productkey.BackColor = System.Drawing.Color.White;
      this.productkey.Location = new System.Drawing.Point(174, 429);
      this.productkey.Name = "productkey";
      this.productkey.Size = new System.Drawing.Size(210, 20);
      this.productkey.TabIndex = 4;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(11, 436);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(142, 13);
      this.label5.TabIndex = 6;
      this.label5.Text = "Wprowadź klucz aktywacji : ";
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(390, 429);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(99, 21);
      this.button1.TabIndex = 5;
      this.button1.Text = "&Aktywuj";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // daysleft
      // 
      this.daysleft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.daysleft.BackColor = System.Drawing.Color.White;
      this.daysleft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.daysleft.ForeColor = System.Drawing.Color.SteelBlue;
      this.daysleft.Location = new System.Drawing.Point(11, 462);
      this.daysleft.Name = "daysleft";
      this.daysleft.ReadOnly = true;
      this.daysleft.Size = new System.Drawing.Size(481, 20);
      this.daysleft.TabIndex = 6;
      this.daysleft.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.maillink);
      this.groupBox1.Controls.Add(this.formlink);
      this.groupBox1.Controls.Add(this.label12);
      this.groupBox1.Controls.Add(this.label10);
      this.groupBox1.Controls.Add(this.label9);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.alink);
      this.groupBox1.Location = new System.Drawing.Point(8, 127);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(481, 208);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "W jaki sposób dokonać zakupu licencji";
      // 
      // maillink
      // 
      this.maillink.AutoSize = true;
      this.maillink.Location = new System.Drawing.Point(21, 184);
      this.maillink.Name = "maillink";
      this.maillink.Size = new System.Drawing.Size(124, 13);
      this.maillink.TabIndex = 20;
      this.maillink.TabStop = true;
      this.maillink.Text = "Mailem : biuro@shop.example";
      this.maillink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.maillink_LinkClicked);
      // 
      // formlink
      // 
      this.formlink.AutoSize = true;
      this.formlink.Location = new System.Drawing.Point(21, 161);
      this.formlink.Name = "formlink";
      this.formlink.Size = new System.Drawing.Size(148, 13);
      this.formlink.TabIndex = 19;
      this.formlink.TabStop = true;
      this.formlink.Text = "Za pomocą formularza [Kliknij]";
      this.formlink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.formlink_LinkClicked);
      // 
      // label12
      // 
      this.label12.ForeColor = System.Drawing.Color.SteelBlue;
      this.label12.Location = new System.Drawing.Point(6, 144);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(440, 17);
      this.label12.TabIndex = 18;
      this.label12.Text = "Skontaktuj się z nami";
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(20, 123);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(454, 21);
      this.label10.TabIndex = 17;
      this.label10.Text = "Będą potrzebne dane do faktury oraz poniższy klucz instalacji";
      // 
      // label9
      // 
      this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label9.ForeColor = System.Drawing.Color.Blue;
      this.label9.Location = new System.Drawing.Point(21, 106);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(423, 17);
      this.label9.TabIndex = 16;
      this.label9.Text = "Zadzwoń na numer : 000 000 00 00 ,  pon - piąt. 8.00-15:30";
      // 
      // label8
      // 
      this.label8.ForeColor = System.Drawing.Color.SteelBlue;
      this.label8.Location = new System.Drawing.Point(6, 89);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(440, 17);
      this.label8.TabIndex = 15;
      this.label8.Text = "Telefonicznie";
      // 
      // label7
      // 
      this.label7.ForeColor = System.Drawing.Color.SteelBlue;
      this.label7.Location = new System.Drawing.Point(6, 20);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(440, 17);
      this.label7.TabIndex = 14;
      this.label7.Text = "Za pośrednictwem internetu";
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(21, 54);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(454, 35);
      this.label6.TabIndex = 13;
      this.label6.Text = "Po złożeniu zamówienia, skontaktuje się z Państwem sprzedawca i poprosi o poniższy klucz instalacji";
      // 
      // alink
      // 
      this.alink.AutoSize = true;
      this.alink.Location = new System.Drawing.Point(21, 37);
      this.alink.Name = "alink";
      this.alink.Size = new System.Drawing.Size(302, 13);
      this.alink.TabIndex = 12;
      this.alink.TabStop = true;
      this.alink.Text = "Kliknij aby złożyć zamówienie w sklepie internetowym shop.example";
      this.alink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alink_LinkClicked);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label3);
      this.groupBox2.Location = new System.Drawing.Point(11, 38);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(478, 83);
      this.groupBox2.TabIndex = 11;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Krótki opis aktywacji oprogramowania";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(3, 16);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(468, 64);
      this.label3.TabIndex = 4;
      this.label3.Text = resources.GetString("label3.Text");
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(8, 403);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(481, 22);
      this.label11.TabIndex = 12;
      this.label11.Text = "Gdy mają już Państwo klucz aktywacji proszę wpisać go poniżej i zatwierdzić przyci" +
    "skiem \"Aktywuj\"";
      // 
      // ok
      // 
      this.ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.ok.Location = new System.Drawing.Point(201, 488);
      this.ok.Name = "ok";
      this.ok.Size = new System.Drawing.Size(99, 21);
      this.ok.TabIndex = 7;
      this.ok.Text = "&Ok";
      this.ok.UseVisualStyleBackColor = true;
      // 
      // homelink
      // 
      this.homelink.AutoSize = true;
      this.homelink.Location = new System.Drawing.Point(8, 492);
      this.homelink.Name = "homelink";
      this.homelink.Size = new System.Drawing.Size(75, 13);
      this.homelink.TabIndex = 13;
      this.homelink.TabStop = true;
      this.homelink.Text = "www.shop.example";
      this.homelink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.homelink_LinkClicked);
      // 
      // RegDlg
      // 
      this.AcceptButton = this.ok;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(501, 512);
      this.ControlBox = false;
      this.Controls.Add(this.homelink);
      this.Controls.Add(this.ok);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.daysleft);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.productkey);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.instkey);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.appname);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "RegDlg";
      this.Opacity = 0D;
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Wersja demonstracyjna oprogramowania";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.RegDlg_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }


	}

  /// <summary>
  /// Holds the three runs-file fields by name.
  /// </summary>
  public class _Data : Dictionary<string, string>
  {
    public _Data(): base()
    {
    }
  }
}
