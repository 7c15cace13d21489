/*
 * Holds the program's user settings in static fields, exposes each through a static property, and
 * saves them as an XML DataSet of name/value text rows. SaveToFile turns each field into text:
 * colors as ARGB integers, the font as name, style and size, and the password encrypted for the
 * current user. LoadFromFile parses the rows back into the same fields by name. Property setters
 * change only memory, so a change lasts across runs only after SaveToFile. LoadFromFile is the
 * only method here that creates the settings folder, so on a new profile it must run before
 * SaveToFile.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.IO;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace QuameRo
{
    class UserPreference
    {
        #region DataMembers

        //some public string class members declared for warnings 
        public static string Crop_Warning = "This operation will shrink image to selected area.\n" +
            "This operation cannot be undone.  Do you want to continue?";
        public static string Rasterize_Warning = "This will permanently incorporate all" +
            " additions you have made to the image.\n\nYour additions will no longer be modifiable" +
            " and this action cannot be undone. Would you like to proceed?";
        public static string Rasterize_Warning_Save = "In order to perform this action, your " +
            "image must be flattened.\n\nFlattening an image permanently incorporates all of the " +
            "changes and additions you have made to the image.\n\nDo you wish to proceed?";
        /// <summary>
        /// These defaults stand until LoadFromFile finds a row with the matching name. A row that
        /// fails to parse stops loading, which leaves every later field at these values.
        /// </summary>
        private static Color bg = Color.White;
        private static Color fg = Color.Black;
        private static Font textfont = new Font("Arial", 12);
        private static int pensize = 5;
        private static int erasersize = 5;
        /// <summary>
        /// SaveToFile writes this, but LoadFromFile clears it to empty whatever the file holds, so
        /// each run starts with no last file name.
        /// </summary>
        private static string lastfilename = "";
        private static Color left = Color.Blue;
        private static Color right = Color.LightBlue;
        /// <summary>
        /// Indexed by WarningType: rasterize, crop, save, matching the rows written in SaveToFile.
        /// </summary>
        private static bool[] warnings = { true, true, true };
        private static UploadMode mode = UploadMode.Server;
        private static string serverpath = "";
        private static string username = "";
        /// <summary>
        /// Held in memory as plain text. Only the saved row is encrypted, through
        /// GetPasswordString.
        /// </summary>
        private static string password = "";
        private static bool savelocalcopy = false;
        /// <summary>
        /// Defaults to the user's Pictures folder, resolved once when the class initializes. A
        /// savepath row in the file replaces it on load.
        /// </summary>
        private static string savepath = Environment.GetFolderPath
                                (Environment.SpecialFolder.MyPictures);
        private static string localsavepath = "";
        /// <summary>
        /// Stored and reloaded as unsigned numbers. uint.Parse rejects negative or fractional text,
        /// which makes the whole load return -1.
        /// </summary>
        private static uint silenthotkey = 1;
        private static uint fullhotkey = 2;
        private static bool logonstartup = false;
        private static bool keeporgsize = true;
        private static bool minimizeoncapture = true;
        /// <summary>
        /// Full path of the settings XML in a folder under the user's local application data. It is
        /// internal, so other code in the assembly can reach it.
        /// </summary>
        internal static string configfilename = Path.Combine(Environment.GetFolderPath
                (Environment.SpecialFolder.LocalApplicationData),
                    "ScreenDASH", "app.settings.xml");
        private static UploadAs uploadas = UploadAs.PNG;
        private static bool rasterizeonupload = true;
        private static int adType = 1;
        private static string pubid = "";
        private static string slotid = "";
        
        /// <summary>
        /// No row is written for this flag, so it is true at every start until IsFlattened is set.
        /// </summary>
        private static bool isFlattened = true;

        private static bool minimizedOnStart = false;
        private static bool autoCopylink = true;
        #endregion

        #region Text File Writer And Reader
        /// <summary>
        /// Packs alpha, red, green and blue into one signed 32-bit integer. Opaque white gives -1
        /// and opaque black gives -16777216, because an alpha of 255 sets the sign bit.
        /// </summary>
        private static string GetColorString(Color c)
        {
            return c.ToArgb().ToString();
        }

        /// <summary>
        /// Reverses GetColorString, so "-1" gives opaque white. The result is an unnamed color: a
        /// saved Color.Blue reloads with the same ARGB value but is not == Color.Blue, because that
        /// comparison also checks the known-color name.
        /// </summary>
        private static Color GetStringColor(string c)
        {
            return Color.FromArgb(Int32.Parse(c));
        }

        /// <summary>
        /// Encrypts the password for the current user with ProtectedData and stores it as Base64,
        /// so the settings file holds no readable password.
        /// </summary>
        private static string GetPasswordString(string c)
        {
            // The optional entropy is null, so only the user scope protects the bytes, and
            // Unprotect must be given the same null.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(c), null,
                DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Reverses GetPasswordString. Text that does not decrypt, such as the plain password an
        /// older file holds, is taken as it is.
        /// </summary>
        private static string GetStringPassword(string c)
        {
            try
            {
                // Fails when the text is not Base64 or was not protected for this user. In either
                // case the catch below hands back the stored text unchanged.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(c), null,
                    DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return c;
            }
        }

        private static string GetFontString(Font c)
        {
            // Writes text such as "Arial,Regular,12". The size uses the invariant culture, so a
            // comma decimal separator cannot add a fourth field, and GetStringFont parses the size
            // the same way.
            return c.Name + "," + c.Style + "," + c.Size.ToString(CultureInfo.InvariantCulture);
        }

        private static Font GetStringFont(string c)
        {
            Font cc = null;
            // The enum's ToString writes a combined style as "Bold, Italic". Its extra comma makes
            // four parts, so such a font takes the else branch.
            string[] vals = c.Split(new char[] { ',' });
            if (vals.Length == 3)
            {
                FontStyle fs;
                // Only single style names are recognized; any other text falls to Regular.
                switch (vals[1])
                {
                    case "Bold":
                        fs = FontStyle.Bold; break;
                    case "Italic":
                        fs = FontStyle.Italic; break;
                    case "Regular":
                        fs = FontStyle.Regular; break;
                    case "Strikeout":
                        fs = FontStyle.Strikeout; break;
                    case "Underline":
                        fs = FontStyle.Underline; break;
                    default:
                        fs = FontStyle.Regular; break;
                }
                // vals[2] could invalidate file
                cc = new Font(vals[0], float.Parse(vals[2], CultureInfo.InvariantCulture), fs);
            }
            else
            {
                // Any text that does not split into exactly three parts yields Arial 10, not the
                // Arial 12 field default.
                cc = new Font("arial", 10);
            }
            return cc;
        }

        public static void SaveToFile()
        {
            // Builds one table named AppSetting with two string columns. Values that are not
            // strings, such as ints, bools and enums, are stored as their text.
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add("AppSetting");
            dataSet.Tables[0].Columns.Add("name");
            dataSet.Tables[0].Columns.Add("value");

           dataSet.Tables[0].Rows.Add("bg", UserPreference.GetColorString
                                                (UserPreference.bg));

            dataSet.Tables[0].Rows.Add("fg", UserPreference.GetColorString
                                                (UserPreference.fg));
            
            dataSet.Tables[0].Rows.Add("textfont", UserPreference.GetFontString
                                                    (UserPreference.textfont));

            dataSet.Tables[0].Rows.Add("pensize", UserPreference.pensize);

            dataSet.Tables[0].Rows.Add("erasersize", UserPreference.erasersize);

            dataSet.Tables[0].Rows.Add("lastfilename", UserPreference.lastfilename);

            dataSet.Tables[0].Rows.Add("left", UserPreference.GetColorString
                                                (UserPreference.left));

            dataSet.Tables[0].Rows.Add("right", UserPreference.GetColorString
                                                (UserPreference.right));

            // Each flag is written as True or False, which Boolean.Parse reads back.
            dataSet.Tables[0].Rows.Add("Rasterize", UserPreference.warnings[(int)WarningType.Rasterize]);

            dataSet.Tables[0].Rows.Add("Crop", UserPreference.warnings[(int)WarningType.Crop]);

            dataSet.Tables[0].Rows.Add("Save", UserPreference.warnings[(int)WarningType.Save]);

            // The enum is stored as its text. LoadFromFile checks only for "Server" and treats any
            // other value as FTP.
            dataSet.Tables[0].Rows.Add("mode", UserPreference.mode);

            dataSet.Tables[0].Rows.Add("serverpath", UserPreference.serverpath);

            dataSet.Tables[0].Rows.Add("username", UserPreference.username);

            // The password reaches the file only in its encrypted Base64 form.
            dataSet.Tables[0].Rows.Add("password", UserPreference.GetPasswordString
                                                    (UserPreference.password));

            dataSet.Tables[0].Rows.Add("savelocalcopy", UserPreference.savelocalcopy);

            dataSet.Tables[0].Rows.Add("localsavepath", UserPreference.localsavepath);

            dataSet.Tables[0].Rows.Add("silenthotkey", UserPreference.silenthotkey);

            dataSet.Tables[0].Rows.Add("fullhotkey", UserPreference.fullhotkey);

            dataSet.Tables[0].Rows.Add("logonstartup", UserPreference.logonstartup);

            dataSet.Tables[0].Rows.Add("keeporgsize", UserPreference.keeporgsize);

            dataSet.Tables[0].Rows.Add("minimizeoncapture", UserPreference.minimizeoncapture);

            dataSet.Tables[0].Rows.Add("uploadas", UserPreference.uploadas);

            dataSet.Tables[0].Rows.Add("rasterizeonupload", UserPreference.rasterizeonupload);

            dataSet.Tables[0].Rows.Add("adtype", UserPreference.adType);

            dataSet.Tables[0].Rows.Add("savepath", UserPreference.savepath);
            
            dataSet.Tables[0].Rows.Add("pubid", UserPreference.pubid);
            
            dataSet.Tables[0].Rows.Add("slotid", UserPreference.slotid);

            dataSet.Tables[0].Rows.Add("minimizedOnStart", UserPreference.minimizedOnStart);

            dataSet.Tables[0].Rows.Add("autoCopylink", autoCopylink);

            // Overwrites the whole file. It throws if the folder is missing, and only LoadFromFile
            // creates that folder.
            dataSet.WriteXml(configfilename);

        }

        /// <summary>
        /// Returns 1 when every row was applied, -1 when the file or a row failed to parse, and 0
        /// when no file existed and an empty one was created. A parse failure leaves the rows read
        /// before it applied and the rest at their defaults.
        /// </summary>
        public static int LoadFromFile()
        {
            // Stays 0 when no file exists and becomes 1 only after every row is applied.
            int returnval = 0;
            if (File.Exists(UserPreference.configfilename))
            {
                DataSet dataSet = new DataSet();
                try
                {
                    // A malformed file, or the empty one created below on first run when no save
                    // followed, fails here and yields -1.
                    dataSet.ReadXml(configfilename);
                    // Tables[0] is taken whatever its name. Rows apply in file order, so a name
                    // that appears twice keeps its last value.
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        ArrayList arr = new ArrayList(dataSet.Tables[0].Rows[i].ItemArray);
                        // A missing cell comes back as DBNull, which "as string" turns into null.
                        // The Parse calls then throw and the load returns -1, while plain string
                        // settings simply become null.
                        string nameofsetting = arr[0] as string;
                        string valueofsetting = arr[1] as string;
                        // Names not listed are ignored, so unknown rows neither fail nor change
                        // anything.
                        switch (nameofsetting)
                        {
                            case "bg":
                                bg = UserPreference.GetStringColor(valueofsetting);
                                break;
                            case "fg":
                                fg = UserPreference.GetStringColor(valueofsetting);
                                break;
                            case "textfont":
                                textfont = UserPreference.GetStringFont(valueofsetting);
                                break;
                            case "pensize":
                                // No range check is made: zero or negative sizes load as stored,
                                // and text that is not an integer ends the load with -1.
                                pensize = Int32.Parse(valueofsetting);
                                break;
                            case "erasersize":
                                erasersize = Int32.Parse(valueofsetting);
                                break;
                            case "lastfilename":
                                UserPreference.lastfilename = "";
                                break;
                            case "left":
                                left = UserPreference.GetStringColor(valueofsetting);
                                break;
                            case "right":
                                right = UserPreference.GetStringColor(valueofsetting);
                                break;
                            case "Rasterize":
                                warnings[(int)WarningType.Rasterize] = Boolean.Parse(valueofsetting);
                                break;
                            case "Crop":
                                warnings[(int)WarningType.Crop] = Boolean.Parse(valueofsetting);
                                break;
                            case "Save":
                                warnings[(int)WarningType.Save] = Boolean.Parse(valueofsetting);
                                break;                                                            
                            case "mode":
                                if (valueofsetting == "Server")
                                    mode = UploadMode.Server;
                                else
                                    mode = UploadMode.FTP;
                                break;
                            case "serverpath":
                                UserPreference.serverpath = valueofsetting;
                                break;
                            case "username":
                                UserPreference.username = valueofsetting;
                                break;
                            case "password":
                                UserPreference.password = UserPreference.GetStringPassword(valueofsetting);
                                break;
                            case "savelocalcopy":
                                UserPreference.savelocalcopy = Boolean.Parse(valueofsetting);
                                break;
                            case "localsavepath":
                                UserPreference.localsavepath = valueofsetting;
                                break;
                            case "savepath":
                                UserPreference.savepath = valueofsetting;
                                break;
                            case "silenthotkey":
                                UserPreference.silenthotkey = uint.Parse(valueofsetting);
                                break;
                            case "fullhotkey":
                                UserPreference.fullhotkey = uint.Parse(valueofsetting);
                                break;
                            case "logonstartup":
                                UserPreference.logonstartup = Boolean.Parse(valueofsetting);
                                break;
                            case "keeporgsize":
                                UserPreference.keeporgsize = Boolean.Parse(valueofsetting);
                                break;
                            case "minimizeoncapture":
                                UserPreference.minimizeoncapture = Boolean.Parse(valueofsetting);
                                break;
                            case "minimizedOnStart":
                                UserPreference.minimizedOnStart = Boolean.Parse(valueofsetting);
                                break;
                            case "uploadas":
                                // Enum.Parse takes the member name that SaveToFile wrote and is
                                // case-sensitive here. An unknown name throws, giving -1.
                                UserPreference.uploadas = (UploadAs)Enum.Parse(typeof(UploadAs), valueofsetting);
                                break;
                            case "rasterizeonupload":
                                UserPreference.rasterizeonupload = Boolean.Parse(valueofsetting);
                                break;
                            case "adtype":
                                adType = Int32.Parse(valueofsetting);
                                break;
                            case "pubid":
                                pubid = valueofsetting;
                                break;
                            case "slotid":
                                slotid = valueofsetting;
                                break;
                            case "autoCopylink":
                                autoCopylink = Boolean.Parse(valueofsetting);
                                break;
                        }
                    }
                    returnval = 1;
                }
                catch (Exception)
                {
                    // Every exception type is caught, so a bad row and an unreadable file look the
                    // same to the caller.
                    returnval = -1;
                }
            }
            else
            {
                // Create the file.
                try
                {
                    // Creates the settings folder and does nothing if it already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(configfilename));

                    // The empty using block creates the file and closes its handle at once, so
                    // later reads and writes can open it.
                    using (FileStream fs = File.Create(configfilename))
                    {
                    }
                }
                catch (System.IO.IOException)
                {
                    // Only IOException is wrapped here. An access-denied error is an
                    // UnauthorizedAccessException and passes out unchanged, and the new exception
                    // carries no inner exception.
                    throw new Exception("Failed to Create Settings");
                }
            }
            return returnval;
        }

        #endregion

        /// <summary>
        /// Each property setter changes only its static field; nothing is written to disk until
        /// SaveToFile runs.
        /// </summary>
        public static UploadMode ImageUploadMode
        {
            get
            {
                return UserPreference.mode;
            }
            set
            {
                UserPreference.mode = value;
            }
        }

        public static string ServerPath
        {
            get
            {
                return UserPreference.serverpath;
            }
            set
            {
                UserPreference.serverpath = value;
            }
        }

        public static string UserName
        {
            get
            {
                return UserPreference.username;
            }
            set
            {
                UserPreference.username = value;
            }
        }

        /// <summary>
        /// Returns the decrypted plain text. If the stored row did not decrypt, this holds the
        /// stored text as it was read.
        /// </summary>
        public static string Password
        {
            get
            {
                return UserPreference.password;
            }
            set
            {
                UserPreference.password = value;
            }
        }

        public static bool SaveLocalCopy
        {
            get
            {
                return UserPreference.savelocalcopy;
            }
            set
            {
                UserPreference.savelocalcopy = value;
            }
        }

        public static string SavePath
        {
            get
            {
                return UserPreference.savepath;
            }
            set
            {
                UserPreference.savepath = value;
            }
        }

        public static string LocalSavePath
        {
            get
            {
                return UserPreference.localsavepath;
            }
            set
            {
                UserPreference.localsavepath = value;
            }
        }



        /// <summary>
        /// Both hotkey values are kept exactly as given, with no range or duplicate check here.
        /// </summary>
        public static uint SilentModeKey
        {
            get
            {
                return UserPreference.silenthotkey;
            }
            set
            {
                UserPreference.silenthotkey = value;
            }
        }

        public static uint FullModeKey
        {
            get
            {
                return UserPreference.fullhotkey;
            }
            set
            {
                UserPreference.fullhotkey = value;
            }
        }

        public static bool LogonStartup
        {
            get
            {
                return UserPreference.logonstartup;
            }
            set
            {
                logonstartup = value;
            }
        }

        public static bool RasterizeOnUpload
        {
            get
            {
                return UserPreference.rasterizeonupload;
            }
            set
            {
                rasterizeonupload = value;
            }
        }

        public static Color BackColor
        {
            get
            {
                return UserPreference.bg;
            }
            set
            {
                UserPreference.bg = value;
            }
        }

        public static Color ForeColor
        {
            get
            {
                return UserPreference.fg;
            }
            set
            {
                UserPreference.fg = value;
            }
        }

        public static Color LeftColor
        {
            get
            {
                return UserPreference.left;
            }
            set
            {
                UserPreference.left = value;
            }
        }

        public static Color RightColor
        {
            get
            {
                return UserPreference.right;
            }
            set
            {
                UserPreference.right = value;
            }
        }

        /// <summary>
        /// The getter returns the shared Font instance itself and the setter stores the caller's
        /// instance. LoadFromFile replaces it with a newly built Font.
        /// </summary>
        public static Font TextFont
        {
            get
            {
                return UserPreference.textfont;
            }
            set
            {
                UserPreference.textfont = value;
            }
        }

        public static int PenSize
        {
            get
            {
                return UserPreference.pensize;
            }
            set
            {
                UserPreference.pensize = value;
            }
        }

        public static int EraserSize
        {
            get
            {
                return UserPreference.erasersize;
            }
            set
            {
                UserPreference.erasersize = value;
            }
        }

        /// <summary>
        /// SaveToFile writes the value set here, but LoadFromFile does not restore it.
        /// </summary>
        public static string LastUsedFileName
        {
            get
            {
                return UserPreference.lastfilename;
            }
            set
            {
                UserPreference.lastfilename = value;
            }
        }

        public static UploadAs UploadAs
        {
            get
            {
                return UserPreference.uploadas;
            }
            set
            {
                UserPreference.uploadas = value;
            }
        }

        public static bool KeepOriginalSize
        {
            get
            {
                return UserPreference.keeporgsize;
            }
            set
            {
                UserPreference.keeporgsize = value;
            }
        }

        public static bool MinimizeOnCapture
        {
            get
            {
                return UserPreference.minimizeoncapture;
            }
            set
            {
                UserPreference.minimizeoncapture = value;
            }
        }

        public static bool MinimizedOnStart
        {
            get
            {
                return minimizedOnStart;
            }
            set
            {
                minimizedOnStart = value;
            }
        }
        public static bool AutoCopylink
        {
            get
            {
                return autoCopylink;
            }
            set
            {
                autoCopylink = value;
            }
        }
        public static int AdType
        {
            get
            {
                return UserPreference.adType;
            }
            set
            {
                UserPreference.adType = value;
            }
        }

        public static string PubID
        {
            get
            {
                return UserPreference.pubid;
            }
            set
            {
                UserPreference.pubid = value;
            }
        }

        public static string SlotID
        {
            get
            {
                return UserPreference.slotid;
            }
            set
            {
                UserPreference.slotid = value;
            }
        }
        /// <summary>
        /// Lives only for the current run, since SaveToFile and LoadFromFile both ignore it.
        /// </summary>
        public static bool IsFlattened
        {
            get
            {
                return isFlattened;
            }
            set
            {
                isFlattened = value;
            }
        }
        /// <summary>
        /// The cast to int indexes the three-slot warnings array, so any WarningType value outside
        /// 0 to 2 throws IndexOutOfRangeException.
        /// </summary>
        public static bool GetWarning(WarningType type)
        {
            return warnings[(int)type];
        }

        /// <summary>
        /// Changes only memory. The flag persists through its Rasterize, Crop or Save row on the
        /// next SaveToFile.
        /// </summary>
        public static void SetWarning(WarningType type, bool val)
        {
            warnings[(int)type] = val;
        }
    }
}
