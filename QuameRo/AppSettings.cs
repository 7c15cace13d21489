/*
 * Holds application-wide static settings and implements machine-bound licensing. It builds a
 * hardware fingerprint from WMI processor and system identifiers, posts it to a registration
 * endpoint, and checks a code stored in the registry against a salted SHA-512 hash of that
 * fingerprint. CpuID is computed once when the class is first used and feeds both Register and
 * CheckInstall. Both of those write their outcome into the shared static ErrorMain and ErrorSub
 * fields, which GetRegErrorMessage and GetErrorMessage turn into text, so a message method must be
 * called after the operation it describes.
 */
using System;
using System.Management;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace QuameRo
{
    class AppSettings
    {
        public static readonly string SiteURL = "http://www.sharetool.example/manage/val.php";
        /// <summary>
        /// Endpoint that Register posts the registration form to.
        /// </summary>
        public static readonly string RegURL = "http://www.sharetool.example/manage/reg.php";
        public static readonly string ActivateURL = "http://www.sharetool.example/activate.php";
        public static readonly string UploadURL = "http://www.sharetool.example/social_networks/share/upload/";
        public static readonly string UpdateURL = "http://www.sharetool.example/";
        public static readonly string FaceBookURL = "http://www.sharetool.example/social_networks/share/facebook/";
        public static readonly string PhotoBucketURL = "http://www.sharetool.example/social_networks/share/photobucket/";
        public static readonly string FlickrURL = "http://www.sharetool.example/social_networks/share/flickr/";
        public static readonly string MySpace = "http://www.sharetool.example/social_networks/share/myspace/";
        public static readonly string Twitter = "http://www.sharetool.example/social_networks/share/twitter/";
        // For desktop application
        public static readonly string ScreenDashURL = "http://sharetool.example/";
        public static readonly string ScreenDashUploadURL = "http://www.sharetool.example/upload.php";

        /// <summary>
        /// Status codes are kept as strings so they can be compared directly with text fields.
        /// </summary>
        public const string TrialValid = "0";
        public const string FullInstall = "1";
        public const string InvalidApp = "2";
        public const string UnRegistered = "3";
        public const string TrialOver = "4";
        public const string IncompleteParam = "5";
        public const string InvalidRequest = "6";

        /// <summary>
        /// Registration codes whose numbering matches the cases that GetRegErrorMessage maps for
        /// ErrorMain.
        /// </summary>
        public const string Reg_valid = "0";
        public const string Reg_invalid_app = "1";
        public const string Reg_Invalid_receipt = "2";
        public const string Reg_invalid_type = "3";
        public const string Reg_incomplete_param = "4";

        public static readonly string UserAgent = "appclient";
        public static readonly string Product = "2";
        public static readonly string PathTemplate="templates";

        /// <summary>
        /// Sent as the flag field in Register; concatenating a bool into the string produces "True"
        /// or "False".
        /// </summary>
        public static bool IsTrial=false;        
        
        /// <summary>
        /// The static initializer runs GetCPUID once per process; the value is null if the WMI
        /// queries threw.
        /// </summary>
        public static readonly string CpuID = GetCPUID();

        /// <summary>
        /// Register compares ResultOK with the first comma-separated field of the reply;
        /// ResultError is the generic failure code written to both ErrorMain and ErrorSub.
        /// </summary>
        public static readonly string ResultOK = "0";
        public const string ResultError = "255";
        public static readonly string ResultData = "01";

        /// <summary>
        /// Each Register call, and each CheckInstall that fails with an exception, overwrites these
        /// with the latest result codes.
        /// </summary>
        public static string ErrorMain = "";
        public static string ErrorSub = "";

        /// <summary>
        /// The fingerprint is every processor's ProcessorID followed by every product UUID with its
        /// hyphens removed, so "AB-CD" contributes "ABCD". Because the hash depends on this exact
        /// order, changing it invalidates stored codes. Exceptions are written to the console and
        /// the method returns null.
        /// </summary>
        private static String GetCPUID()
        {
            try
            {
                ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("select ProcessorID from Win32_Processor");
                ManagementObjectCollection coll1 = searcher1.Get();
                ManagementObjectSearcher searcher2 = new ManagementObjectSearcher("select UUID from Win32_ComputerSystemProduct");
                ManagementObjectCollection coll2 = searcher2.Get();

                StringBuilder sbuf = new StringBuilder();

                foreach (ManagementObject obj in coll1)
                {
                    if (obj.Properties["ProcessorID"] != null)
                        sbuf.Append(obj.Properties["ProcessorID"].Value as String);
                }
                foreach (ManagementObject obj in coll2)
                {
                    if (obj.Properties["UUID"] != null)
                        sbuf.Append(obj.Properties["UUID"].Value.ToString().Replace("-", ""));
                }

                if (sbuf.ToString() != null) return sbuf.ToString();
                else return null;
            }
            catch (System.UnauthorizedAccessException e)
            {
                Console.Write(e.Message);
            }
            catch (System.IO.IOException e)
            {
                Console.Write(e.Message);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Maps ErrorSub to text. Codes "1" and "3" give the same message, and "0" and unlisted
        /// codes both give "Unknown error".
        /// </summary>
        public static string GetErrorMessage()
        {
            string sMsg;

            switch (ErrorSub)
            {
                case "1":
                    sMsg = "Invalid client application";
                    break;
                case "2":
                    sMsg = "Membership invalid";
                    break;
                case "3":
                    sMsg = "Invalid client application";
                    break;
                case "4":
                    sMsg = "Requested file does not exist";
                    break;
                case ResultError:
                    sMsg = "Application internal error";
                    break;
                case "0":
                    sMsg = "Unknown error";
                    break;
                default:
                    sMsg = "Unknown error";
                    break;
            }
            return sMsg;
        }

        /// <summary>
        /// Maps ErrorMain to text using the Reg_ numbering, where "0" means success.
        /// </summary>
        public static string GetRegErrorMessage()
        {
            string sMsg;

            switch (ErrorMain)
            {
                case "1":
                    sMsg = "Invalid client application";
                    break;
                case "2":
                    sMsg = "Receipt is invalid";
                    break;
                case "3":
                    sMsg = "Invalid registration type";
                    break;
                case "4":
                    sMsg = "Incomplete request";
                    break;
                case ResultError:
                    sMsg = "Application internal error";
                    break;
                case "0":
                    sMsg = "Successful Registration";
                    break;
                default:
                    sMsg = "Unknown error";
                    break;
            }
            return sMsg;
        }

        /// <summary>
        /// The form body carries the fingerprint as both pcno and regcode, plus the product, the
        /// trial flag and type 0 for Install or 1 for Membership. No type field is added for any
        /// other value. Only the first reply line is read and split on commas. A reply of "0,1"
        /// sets ErrorMain "0" and ErrorSub "1" and returns true, while "2" sets ErrorMain "2" and
        /// returns false. Any exception, including a network failure, sets both fields to "255".
        /// </summary>
        public static bool Register(string ReceiptID, RegistrationType mType)
        {
            try
            {
                HttpWebRequest request;
                request = (HttpWebRequest)WebRequest.Create(AppSettings.RegURL);
                request.UserAgent = AppSettings.UserAgent;
                request.Method = "POST";

                // encode the data to be posted
                ASCIIEncoding encoding = new ASCIIEncoding();
                string sPost = "";
                sPost = sPost + "pcno=" + AppSettings.CpuID + "&productno=" + AppSettings.Product; ;
                sPost = sPost + "&regcode=" + AppSettings.CpuID;
                sPost = sPost + "&flag=" + AppSettings.IsTrial;
                if (mType == RegistrationType.Install) sPost = sPost + "&type=0";
                else if (mType == RegistrationType.Membership) sPost = sPost + "&type=1";
                // ASCIIEncoding replaces characters outside ASCII with '?'.
                byte[] postData = encoding.GetBytes(sPost);

                // HttpWebRequest needs the length and content type set before the request stream
                // is opened and written.
                request.ContentLength = postData.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                // post the data
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postData, 0, postData.Length);
                requestStream.Close();

                // get response
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream receiveStream = response.GetResponseStream();

                // Pipes the stream to a higher level stream reader with the required encoding format. 
                StreamReader readStream = new StreamReader(receiveStream);

                // Get the data
                string sResult = readStream.ReadLine();

                // ReadLine returns null for an empty body, which falls through to the generic
                // "255" error.
                if (sResult != null)
                {
                    sResult = sResult.Trim();
                    string[] val = sResult.Split(',');

                    if (val.Length > 0)
                    {
                        AppSettings.ErrorMain = val[0];

                        // The response is closed before returning on both the success and the
                        // failure branch.
                        response.Close();

                        if (val[0] == AppSettings.ResultOK)
                        {
                            AppSettings.ErrorSub = val[1];
                            return true; //Success
                        }
                        else return false;
                    }
                }
                // If error, Set The error code and return false
                AppSettings.ErrorMain = ResultError;
                AppSettings.ErrorSub = "255"; //Unknown Error

                response.Close();
                return false;
            }
            catch (Exception)
            {
                // If error, Set The error code and return false
                AppSettings.ErrorMain = ResultError;
                AppSettings.ErrorSub = "255"; //Unknown Error
                return false;
            }
        }

        public static bool CheckInstall()
        {
            // Checks the stored code against this machine's fingerprint.
            return CheckInstall(AppSettings.CpuID);
        }

        /// <summary>
        /// Returns false without changing ErrorMain when the registry key is absent. If the
        /// auth_code value is missing, calling ToString on null throws, and the catch sets both
        /// codes to "255".
        /// </summary>
        public static bool CheckInstall(string cpu)
        {
            try
            {
                string sHexString;
                char[] sSaltChar;

                GetKey(out sHexString, out sSaltChar);
                byte[] saltBytes = System.Text.Encoding.UTF8.GetBytes(sSaltChar);

                // The stored code is read from the current user's hive, so each Windows user has
                // their own activation.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ScreenDASH\");
                if (regKey == null) return false;

                string chkStr = regKey.GetValue("auth_code").ToString();
                bool bChk = VerifyHash(cpu, chkStr);

                return bChk;
            }
            catch (Exception)
            {
                // If error, Set The error code and return false
                AppSettings.ErrorMain = ResultError;
                AppSettings.ErrorSub = "255"; //Unknown Error
                return false;
            }
        }

        /// <summary>
        /// Turns the resource string into salt characters two at a time. Each pair becomes one
        /// character whose code is the sum of both characters' offsets from '0', so "34" gives 3 +
        /// 4, the character with code 7. An odd length makes the final Substring(i + 1, 1) throw.
        /// </summary>
        private static void GetKey(out string sHexString, out char[] sSaltChar)
        {
            sHexString = QuameRo.Properties.Resources.hash_key;

            sSaltChar = new char[sHexString.Length / 2];

            int j = 0;
            for (int i = 0; i < sHexString.Length; i += 2)
            {
                sSaltChar[j] = Convert.ToChar((Convert.ToChar(sHexString.Substring(i, 1)) - '0') + (Convert.ToChar(sHexString.Substring(i + 1, 1)) - '0'));
                j++;
            }
        }
        /// <summary>
        /// The hash input is the ASCII bytes of cpu followed by the salt bytes. SHA-512 yields 64
        /// bytes, which become 128 hex characters.
        /// </summary>
        private static string ComputeHash(string cpu, byte[] saltBytes)
        {
            // If salt is not specified, generate it.
            if (saltBytes == null)
            {
                // Define min and max salt sizes.
                int minSaltSize = 4;
                // Random.Next excludes its upper bound, so a generated salt is 4 to 7 bytes. A
                // random salt makes the result unrepeatable, so verification depends on the fixed
                // salt that VerifyHash supplies.
                int maxSaltSize = 8;

                // Generate a random number for the size of the salt.
                Random random = new Random();
                int saltSize = random.Next(minSaltSize, maxSaltSize);

                // Allocate a byte array, which will hold the salt.
                saltBytes = new byte[saltSize];

                // Initialize a random number generator.
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

                // Fill the salt with cryptographically strong byte values.
                rng.GetNonZeroBytes(saltBytes);
            }
            // Convert plain text into a byte array.
            byte[] cpuBytes = System.Text.Encoding.ASCII.GetBytes(cpu);

            // Allocate array, which will hold plain text and salt.
            byte[] cpuWithSaltBytes = new byte[cpuBytes.Length + saltBytes.Length];

            // Copy cpu text and salt into array ptbsb.
            for (int i = 0; i < cpuBytes.Length; i++)
                cpuWithSaltBytes[i] = cpuBytes[i];

            for (int i = 0; i < saltBytes.Length; i++)
                cpuWithSaltBytes[cpuBytes.Length + i] = saltBytes[i];

            HashAlgorithm hash = new SHA512Managed();

            // Compute hash value of cpuWithSaltBytes
            byte[] hashBytes = hash.ComputeHash(cpuWithSaltBytes);

            // Compute hash value
            StringBuilder sb = new StringBuilder();
            // Formatting with "X2" and then lowercasing means the output is always lowercase hex,
            // the form VerifyHash compares against.
            foreach (byte b in hashBytes) sb.Append(b.ToString("X2"));

            return sb.ToString().ToLower();
        }

        /// <summary>
        /// Recomputes the hash with the salt from GetKey and compares ordinally. The comparison is
        /// case-sensitive, so a stored code in uppercase hex does not match.
        /// </summary>
        public static bool VerifyHash(string cpu, string hashValue)
        {
            string sHexString;
            char[] sSaltChar;

            GetKey(out sHexString, out sSaltChar);
            byte[] saltBytes = System.Text.Encoding.UTF8.GetBytes(sSaltChar);

            string expectedHashString = ComputeHash(cpu, saltBytes);

            return (hashValue == expectedHashString);
        }
    }
}
