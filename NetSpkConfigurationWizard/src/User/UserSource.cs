/*
 * Backs the wizard's user page with a list of UserDataContext entries shared through
 * ApplicationDataContext.Instance.Users. CreateUser picks a free name such as "user 3" and runs
 * the SpkAddUser XML function, whose callback reads the new user row, looks up its login and
 * password rows and appends an entry. DeleteUser runs SpkDeleteUser, and its callback removes the
 * matching entry. Validate rejects names taken elsewhere in the database or used twice in the
 * list, then copies the names into the user and login entities and saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Wrapper;
using NetSpk.ConfigurationWizard.Entities;
using CommonUtils;

namespace NetSpk.ConfigurationWizard.User
{
    //------------------------------------------------------------------------------------------------------
    public class UserSource : DbWpfCommonSource
    {
        private UserDataContext m_userDataContext = new UserDataContext();
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private UsersDataContext m_usersDataContext = new UsersDataContext();
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public UserSource(DbWpfView view)
            : base(view)
        {
            // The view binds to the application-wide users list, which replaces the field
            // initializer's instance, so entries outlive each page instance.
            view.DataContext = m_usersDataContext = ApplicationDataContext.Instance.Users;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public override void DbDataChanged(SetDataEvent e)
        {

        }

        //////////////////////////////////////////////////////////////////////////////////////////////////
        protected override void Exit()
        {
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private void GetPassword(decimal userId, out SEC_PASSWORDS_Entity password, out SEC_LOGINS_Entity login)
        {
            // Both outputs start null and stay null unless exactly one login row has ParentSid_Id
            // equal to userId. The password is set only when exactly one password row has the
            // login's PasswdId, so login can be set while password stays null.
            password = null;
            login = null;
            DbDataTable logins = Accessor.GetTable(Tables.SEC_LOGINS.TableName);
            string filter = string.Format("{0} = {1}", Tables.SEC_LOGINS.ParentSid_Id.ColumnName, userId);
            DataRow[] rows = logins.Select(filter);
            if (rows.Length == 1)
            {
                login = new SEC_LOGINS_Entity(rows[0]);
                DbDataTable pwds = Accessor.GetTable(Tables.SEC_PASSWORDS.TableName);
                string filter2 = string.Format("{0} = {1}", Tables.SEC_PASSWORDS.Id.ColumnName, login.PasswdId);
                DataRow[] rows2 = pwds.Select(filter2);
                if (rows2.Length == 1)
                {
                    password = new SEC_PASSWORDS_Entity(rows2[0]);
                }
            }
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes for a DataTable.Select string literal, so a'b becomes a''b;
            // null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private bool CheckUsername(string username)
        {
            // True if any user row has this name; the comparison follows the table's CaseSensitive
            // setting.
            DbDataTable users = Accessor.GetTable(Tables.NSPK_SRVT_USERS.TableName);
            string filter = string.Format("{0} = '{1}'", Tables.NSPK_SRVT_USERS.pName.ColumnName, EscapeFilterValue(username));
            DataRow[] rows = users.Select(filter);
            return rows.Length > 0;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private bool CheckUsername(string username, decimal userId)
        {
            // Case-insensitive check that excludes the user's own row, so keeping a name unchanged
            // is not a clash. For example, "User 1" for user 7 matches a "user 1" row of user 9
            // but not user 7's own row.
            DbDataTable users = Accessor.GetTable(Tables.NSPK_SRVT_USERS.TableName);
            users.CaseSensitive = false;
            string filter = string.Format("{0} = '{1}' AND {2} <> {3}", Tables.NSPK_SRVT_USERS.pName.ColumnName, EscapeFilterValue(username), Tables.NSPK_SRVT_USERS.UserId.ColumnName, userId);
            DataRow[] rows = users.Select(filter);

            // A login of another user (or one with no user, such as Admin) with that name clashes
            // too.
            DbDataTable logins = Accessor.GetTable(Tables.SEC_LOGINS.TableName);
            logins.CaseSensitive = false;
            string filter2 = string.Format("{0} = '{1}' AND {2} <> {3}", Tables.SEC_LOGINS.UserName_Login.ColumnName, EscapeFilterValue(username), Tables.SEC_LOGINS.ParentSid_Id.ColumnName, userId);
            DataRow[] rows2 = logins.Select(filter2);

            return rows.Length > 0 || rows2.Length > 0;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private void UpdateAddUserButtonVisibility()
        {
            // With n users, the row before the last loses its add button, and the last row shows
            // it only while n is 1 to 3. At 4 users no row is switched on, and the main button
            // shows only when the list is empty.
            if (m_usersDataContext.Users.Count > 1)
            {
                m_usersDataContext.Users[m_usersDataContext.Users.Count - 2].AddUserButtonVisibility = Visibility.Collapsed;
            }

            if (m_usersDataContext.Users.Count > 0 && m_usersDataContext.Users.Count < 4)
            {
                m_usersDataContext.Users.Last().AddUserButtonVisibility = Visibility.Visible;
            }

            m_usersDataContext.MainAddUserButtonVisibility = m_usersDataContext.Users.Count == 0 ? Visibility.Visible : Visibility.Hidden;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private void CreateUserDone(DbXmlTask task)
        {
            // A missing newUsr variable means the add failed, and only a message is shown.
            DbXmlDataRow dataRow = task.GetVar("newUsr", true) as DbXmlDataRow;
            if (dataRow != null)
            {
                NSPK_SRVT_USERS_Entity newUser = new NSPK_SRVT_USERS_Entity(dataRow.GetRow(0));

                SEC_PASSWORDS_Entity password;
                SEC_LOGINS_Entity login;
                // Login and password can come back null when their rows are not found exactly
                // once.
                GetPassword(newUser.UserId, out password, out login);

                UserDataContext userData = new UserDataContext()
                {
                    UserId = newUser.UserId,
                    Username = newUser.Name,
                    UserEntity = newUser,
                    PasswordEntity = password,
                    LoginEntity = login
                };
                m_usersDataContext.Users.Add(userData);

                UpdateAddUserButtonVisibility();
            }
            else
            {
                MessageBox.Show(National.GetText("USER_CREATE_ERROR"));
            }
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private WizardPageValidationEventArgs ValidateUsernamesAgainstDatabase(WizardPageValidationEventArgs e)
        {
            // Stops at the first name that clashes with another user or login, leaving IsValid
            // false and the message naming that user; e is returned so Validate can test it
            // directly.
            foreach (UserDataContext userData in m_usersDataContext.Users)
            {
                //Kontrola proti systemu
                if (CheckUsername(userData.Username, userData.UserId))
                {
                    e.ErrorMessage = string.Format(National.GetText("USER_ALREADY_EXISTS"), userData.Username);
                    e.IsValid = false;
                    break;
                }
            }
            return e;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private WizardPageValidationEventArgs ValidateUsernamesAgainstDataContext(WizardPageValidationEventArgs e)
        {
            int usersNameCount;
            foreach (UserDataContext userData in m_usersDataContext.Users)
            {
                // Uses ==, so the count is case-sensitive: "User 2" and "user 2" are not
                // duplicates here.
                usersNameCount = m_usersDataContext.Users.Count(u => (u.Username == userData.Username));
                if (usersNameCount > 1)
                {
                    e.ErrorMessage = string.Format(National.GetText("USER_ALREADY_EXISTS"), userData.Username);
                    e.IsValid = false;
                    break;
                }
            }
            return e;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private void UpdateUsernamesFromDataContext()
        {
            // Copies each edited name into both the user row's Name and the login's LoginName so
            // the two stay equal.
            foreach (UserDataContext userData in m_usersDataContext.Users)
            {
                userData.UserEntity.Name = userData.Username;
                userData.LoginEntity.LoginName = userData.Username;
            }
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public void Validate(WizardPageValidationEventArgs e)
        {
            // Names are written and DbMain.Save runs only after both checks pass; when nothing
            // fails, e keeps the IsValid value its constructor set.
            if (!ValidateUsernamesAgainstDatabase(e).IsValid)
            {
                return;
            }

            if (!ValidateUsernamesAgainstDataContext(e).IsValid)
            {
               return; 
            }

            UpdateUsernamesFromDataContext();
            DbMain.Save(false);
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private List<string> GetUserNames()
        {
            // Collects every user and login name in lowercase from a new DbAccessor; this is the
            // set GenerateNewUserName must avoid.
            List<string> usernames = new List<string>();

            DbAccessor accessor = new DbAccessor();
            DbDataTable logins = accessor.GetTable(Tables.SEC_LOGINS.TableName);
            DbDataTable users = accessor.GetTable(Tables.NSPK_SRVT_USERS.TableName);

            usernames.AddRange(users.Select().Select(row => (row[Tables.NSPK_SRVT_USERS.pName.ColumnName] as string).ToLower()));
            usernames.AddRange(logins.Select().Select(row => (row[Tables.SEC_LOGINS.UserName_Login.ColumnName] as string).ToLower()));

            return usernames;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private string GenerateNewUserName()
        {
            // Tries "user 1", "user 2" and so on, and returns the first whose lowercase form is
            // unused. With "User 1" and "user 2" taken it returns "user 3".
            List<string> usernames = GetUserNames();
            string prefix = "user";
            string newName;

            int counter = 1;
            do
            {
                newName = prefix + " " + counter;
                counter++;
            } while (usernames.Contains(newName.ToLower()));

            return newName; 
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public void CreateUser()
        {
            // The entry is added only when CreateUserDone runs with the XML function's result.
            string name = GenerateNewUserName();
            // poslatXml
            DbXmlExecutor.Execute(Xml.Functions.SpkAddUser, CreateUserDone, -1, name, true);
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public void DeleteUser()
        {
            // Does nothing when no user is selected.
            if (m_usersDataContext.SelectedUser != null)
            {
                DbXmlExecutor.Execute(Xml.Functions.SpkDeleteUser, DeleteUserDone, m_usersDataContext.SelectedUser.UserId);
            }
        }//////////////////////////////////////////////////////////////////////////////////////////////////
        private void DeleteUserDone(DbXmlTask task)
        {
            if (task != null)
            {
                // Matches by the UserId variable the task returns; a null task is ignored.
                decimal? userId = task.GetVar("UserId", false) as decimal?;

                UserDataContext deletedUser = m_usersDataContext.Users.FirstOrDefault(u => u.UserId == userId);
                // If no id came back or no user has it, Remove receives null and the list is left
                // unchanged.
                m_usersDataContext.Users.Remove(deletedUser);

                // Recomputes the add buttons after removal, so going from 4 to 3 users shows the
                // button on the new last row.
                UpdateAddUserButtonVisibility();
            }
        }



    }
}
