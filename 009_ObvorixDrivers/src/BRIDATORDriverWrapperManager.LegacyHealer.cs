/*
 * Saves and later puts back per-user Windows settings around a legacy BRIDATOR exam. BackupSystem
 * runs before launch and writes two files into the given folder: a text file of the Personal and
 * My Pictures folder paths and, when the Office policies key exists, an XML copy of that key.
 * RestoreSystem runs during cleanup and replaces the Office policies key from that XML copy. It
 * also turns Task Manager back on and, only while the text file exists, puts back Normal.dot,
 * resets folder paths from values kept under the MOUS key and removes several MOUS and Office
 * keys. It reports through Settings which of the three areas it reset, and both methods are given
 * the same folder, so the files one writes are the ones the other finds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.Media;
using Obvorix.Common.LegacyXMLFunctionality;

namespace Obvorix.Drivers
{
     public sealed partial class BRIDATORDriverWrapperManager
    {
        /// <summary>
        /// Backs up and restores the system settings changed by legacy BRIDATOR exams
        /// </summary>
        private sealed class LegacyIQSystemBRIDATORHealer
        {
            //Struct to tell what was restored
            public struct Settings
            {
	            /// <summary>
	            /// Set only after the template and folder block has run, which happens only when
	            /// the text backup file was present.
	            /// </summary>
	            public bool ResetMyDosFolderPath;
	            /// <summary>
	            /// True only when DisableTaskMgr was found at 1 and changed to 0.
	            /// </summary>
	            public bool EnableTaskManager;
	            /// <summary>
	            /// True when a subkey named Office under the policies key was found and deleted.
	            /// </summary>
	            public bool ResetOfficeKey;
	
                public Settings(bool MyDocs, bool TaskManager, bool OfficeKey)
	            {
		            ResetMyDosFolderPath = MyDocs;
		            EnableTaskManager = TaskManager;
		            ResetOfficeKey = OfficeKey;
	            }
            }

            public enum RegistryKeys
            {
                _Personal_ShellFolder_ = 0,
                _MyPics_ShellFolder_ = 1,
                _Personal_UserShellFolder_ = 2,
                _MyPics_UserShellFolder_ = 3
            }


            //Static Methods - Use for Public Functions
            public static bool BackupSystem(string TestPath)
            {
		        try
		        {
                    // The resolved Documents and Pictures paths are captured as they are at backup
                    // time.
                    string MyDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    string MyPics = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

			        // File.CreateText replaces any earlier backup of the same name; RestoreSystem
			        // checks only that this file exists, as the trigger for its template and
			        // folder steps.
			        StreamWriter outfile = File.CreateText(TestPath + @"\iQsystemRestartSettingsLegacy.txt");
			        outfile.WriteLine(RegistryKeys._Personal_ShellFolder_.ToString() + MyDocs);
			        outfile.WriteLine(RegistryKeys._MyPics_ShellFolder_.ToString() + MyPics);

			        string rkey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";

		      	    RegistryKey key = Registry.CurrentUser;
					// OpenSubKey opens read-only and returns null when the key is missing, in
					// which case both values below are skipped.
					key = key.OpenSubKey(rkey);

					string MyDocsUserShellFolder = string.Empty;
					string MyPicsShellFolder = string.Empty;

			        if(key != null)
			        {
				        // Each value has its own try: GetValue returns null for a missing value,
				        // so ToString throws and only that line is left out of the file while the
				        // other value is still tried.
				        try
				        {
					        MyDocsUserShellFolder = key.GetValue("Personal").ToString();
					        outfile.WriteLine(RegistryKeys._Personal_UserShellFolder_.ToString() + MyDocsUserShellFolder);
				        }
				        catch {}
					
				        try
				        {
					        MyPicsShellFolder = key.GetValue("My Pictures").ToString();
					        outfile.WriteLine(RegistryKeys._MyPics_UserShellFolder_.ToString() + MyPicsShellFolder);
				        }
				        catch {}
			        }
			        // The writer is closed before the Office key is saved, so the text file is
			        // complete even if the XML part fails.
			        outfile.Close();

			
			
					// Backup the Registry Settings
					string RegKey = @"HKEY_CURRENT_USER\Software\Policies\Microsoft\Office";
					// The Office policies key is backed up only if it exists; otherwise no XML
					// file is written.
					if (xmlRegistry.keyExists(RegKey)) 
					{
                        xmlWriter xw = new xmlWriter();
                        using (xmlRegistry xr = new xmlRegistry())
                        {
                            String filePath = TestPath + @"\iQsystemRegistryBackupLegacy.xml";
                            xw.open(filePath);

                            //add root
                            xmlElement rootElement = new xmlElement("registry");
                            rootElement.write(xw,1);
                            // A failed save is ignored, so the closing tag is still written and
                            // the file closed.
                            try
                            {
                                xr.saveAsXml(xw,false, RegKey, "");
                            }
                            catch
                            {
                            }

                            rootElement.writeClosingTag(xw);
                            xw.close();
                        }
					}


                    // True means no exception escaped the inner catches; any other failure, such
                    // as a TestPath folder that does not exist, returns false.
                    return true;

		        }
		        catch 
                {
                    return false;
		        }
	        }



	        /// <summary>
	        /// Steps run in a fixed order: Office key, Task Manager, then the template and folder
	        /// block. Any exception is rethrown, so a failure skips all later steps and the caller
	        /// gets no Settings; the text backup is deleted as the last step, leaving it in place
	        /// for the next call to retry.
	        /// </summary>
	        public  static Settings RestoreSystem(string TestPath )
	        {
				Settings bolSettings = new Settings(false, false, false);
		        try
		        {
			        // Opened writable because a matching subkey is deleted; null when the policies
			        // key is absent, which skips this step.
			        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Policies\Microsoft",true);
			        if(key != null)
			        {
						foreach (string strSubKey in key.GetSubKeyNames())
						{
							try
							{
								// Plain string equality is case-sensitive, so only a subkey named
								// exactly Office matches; the break stops after the first match.
								if (strSubKey == OfficeResFileNamePrefix)
								{
									// The whole subtree is removed before the XML copy is loaded,
									// so the restored key holds only what BackupSystem saved.
									key.DeleteSubKeyTree(strSubKey);
									if (File.Exists(TestPath + @"\iQsystemRegistryBackupLegacy.xml"))
										{
                                            using (xmlRegistry xr = new xmlRegistry())
                                            {
                                                xmlReader xreader = new xmlReader();
                                                xr.loadAsXml(xreader, TestPath + @"\iQsystemRegistryBackupLegacy.xml");
                                                // The backup is deleted after loading so a later
                                                // call does not load it again; when no Office subkey
                                                // exists the XML file is not read at all.
                                                File.Delete(TestPath + @"\iQsystemRegistryBackupLegacy.xml");
                                            }
										}
									bolSettings.ResetOfficeKey = true;
									break;
								}
							}
							catch (Exception ex)
							{
								throw ex;
							}
						}
			        }
			
			        //Task Manager
			        key = Registry.CurrentUser;
			        key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System",true);
			        if(key != null)
			        {
						try
						{
							// The null check comes first because a missing value would make the
							// unboxing cast throw; a value stored as anything other than an int,
							// such as a string, still makes the cast throw, and that exception is
							// rethrown.
							if(key.GetValue("DisableTaskMgr") != null && (int)key.GetValue("DisableTaskMgr") == 1) //Key Exists and is set to 1
							{
								// An int is stored as a DWORD; Flush writes the change out before
								// Close.
								key.SetValue("DisableTaskMgr",0);
								key.Flush();
								key.Close();
 								bolSettings.EnableTaskManager = true;
							}
						}
						catch (Exception ex)
						{
							throw ex;
						}
			        }
					
			        // Everything from here to the deletion of the text file depends on
			        // BackupSystem having run for this folder.
			        if(File.Exists(TestPath + @"\iQsystemRestartSettingsLegacy.txt"))
			        {
				        //Need to delete it for Normal.Dot on Second User to work.
				        key = Registry.CurrentUser;
				        key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\AppData");
				        if(key != null)
				        {
					        string User = key.GetValue("").ToString();
					        // The default value is taken as the base folder and a backslash is
					        // added only if missing, so C:\Data and C:\Data\ both give
					        // C:\Data\Templates.
					        if(User.LastIndexOf(@"\") !=User.Length-1) User += @"\";
					        User += "Templates";
					        if(File.Exists(User + @"\Normal.bridator"))
					        {
						        // Normal.bridator is treated as the saved template and moved back to
						        // Normal.dot.
						        File.Delete(User + @"\Normal.dot");

						        // Normal.dot is deleted first because File.Move throws when the
						        // target already exists; File.Delete does not throw when the file
						        // is missing.
						        System.IO.File.Move(User + @"\Normal.bridator", User + @"\Normal.dot");
					        }
				        }
					
				        //LocalMachine will point to the Users SID
				        //With MOUS NT 1.0 this changes the system but is not an issue. They may be able to restore the system properly
				        //make sure the correct path is written for Personal.
				        //And the Default User
				        key = Registry.CurrentUser;
				        // Each of the four blocks below reads a saved path from the default value
				        // of a key under MOUS and is skipped when that key is missing.
				        key = key.OpenSubKey(@"Software\VB and VBA Program Settings\MOUS\Shell Folders\Personal");
				        if(key != null)
				        {
					        string path = key.GetValue("").ToString();
					        if(path != "")
					        {
						        RegistryKey LocalMachine = Registry.LocalMachine; 
						        LocalMachine = LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\Personal"); 
						
						        // The old machine-wide Personal path is read and its folder
						        // deleted before the same key is overwritten with the saved path
						        // below; in the reverse order the saved folder itself would be
						        // deleted.
						        string iQsystemPath = LocalMachine.GetValue("").ToString();
						        // The folder that the machine-wide Personal value points to is
						        // deleted with all bridator contents before the path is reset.
						        if (Directory.Exists(iQsystemPath)) Directory.Delete(iQsystemPath, true);
						        LocalMachine.Close();
						
						        RegistryKey DefaultUser = Registry.Users; 
						        // The saved path goes to the default-user, current-user and
						        // machine hives in turn, each opened writable.
						        DefaultUser = DefaultUser.OpenSubKey(@".DEFAULT\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\Personal",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser = Registry.CurrentUser; 
						        DefaultUser = DefaultUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\Personal",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser = Registry.LocalMachine; 
						        DefaultUser = DefaultUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\Personal",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser.Close();
					        }
				        }

				        //MY Pictures
				        key = Registry.CurrentUser;
				        key = key.OpenSubKey(@"Software\VB and VBA Program Settings\MOUS\Shell Folders\My Pictures");
				        if(key != null)
				        {
					        string path = key.GetValue("").ToString();
							if(path != "")
							{
						        // My Pictures is set only in the default-user and current-user
						        // hives, and no folder is deleted.
						        RegistryKey DefaultUser = Registry.Users; 
						        DefaultUser = DefaultUser.OpenSubKey(@".DEFAULT\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\My Pictures",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser = Registry.CurrentUser; 
						        DefaultUser = DefaultUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\My Pictures",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser.Close();
							}
				        }

				        //User Shell Folders
				        key = Registry.CurrentUser;
				        key = key.OpenSubKey(@"Software\VB and VBA Program Settings\MOUS\User Shell Folders\Personal");
				        if(key != null)
				        {
					        string path = key.GetValue("").ToString();
							if(path != "")
								{
						            RegistryKey DefaultUser = Registry.CurrentUser; 
						            // The User Shell Folders values are reset for the current user
						            // only.
						            DefaultUser = DefaultUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\Personal",true); 
						            DefaultUser.SetValue("",path); 

						            DefaultUser.Close();
								}
				        }

				        key = Registry.CurrentUser;
				        key = key.OpenSubKey(@"Software\VB and VBA Program Settings\MOUS\User Shell Folders\My Pictures");
				        if(key != null)
				        {
					        string path = key.GetValue("").ToString();
							if(path != "")
							{
						        RegistryKey DefaultUser = Registry.CurrentUser; 
						        DefaultUser = DefaultUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\My Pictures",true); 
						        DefaultUser.SetValue("",path); 

						        DefaultUser.Close();
							}
				        }
				
				        key = Registry.CurrentUser;
				        // DeleteSubKey throws when a key is missing or still has subkeys; each
				        // call has its own empty catch, so one failure does not stop the next.
				        try{key.DeleteSubKey(@"Software\Policies\Microsoft\Office");}
				        catch{}

				        try{key.DeleteSubKey(@"Software\Microsoft\Windows Messaging Subsystem\Profiles\MOUS");}
				        catch{}

				        try{key.DeleteSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\MOUS");}
				        catch{}
				
				        // The text file is removed last, so if anything above threw, the whole
				        // block runs again on the next call.
				        bolSettings.ResetMyDosFolderPath = true; 
				        File.Delete(TestPath + @"\iQsystemRestartSettingsLegacy.txt");
			        }
			
			
		        }
		        catch(Exception ex)
		        {
			        throw ex;
		        }
		        // Reached only when nothing threw; the flags then show which of the three steps
		        // took effect.
		        return bolSettings;
	        }
        }
    }
}
///////////////////////////////////  END OF FILE  ///////////////////////////////////
