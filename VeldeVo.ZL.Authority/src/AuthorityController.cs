/*
 * Keeps one process-wide registry of authority-aware objects and switches their availability flags
 * in bulk. LoadAuthorityItems scans a host object through AuthorityBulder and files each item into
 * every matching list, so one item can sit in several. It also hooks DevExpress bar items so each
 * command run is reported to SoftService before it executes. The Enable methods then push a flag
 * to every registered item. Nothing is ever removed, so items stay referenced for the controller's
 * lifetime.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Bars;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.Authority
{
    public class AuthorityController
    {
        // 静态变量_instance保存Singleton实例
        private static readonly AuthorityController _instance = new AuthorityController();

        private List<IEditorAuthority> _editorAuthorities;
        private List<ILockAuthority> _lockAuthorities;
        private List<IProjectAuthority> _projectAuthorities;

        public static AuthorityController Instance => _instance;

        private AuthorityController()
        {
            _editorAuthorities = new List<IEditorAuthority>();
            _lockAuthorities = new List<ILockAuthority>();
            _projectAuthorities = new List<IProjectAuthority>();
        }

        /// <summary>
        /// Calling this twice for the same host adds the items again and subscribes the handler a
        /// second time, so each click would be reported twice.
        /// </summary>
        public void LoadAuthorityItems(object obj)
        {
            var items = AuthorityBulder.FindAuthorizableObject(obj);
            foreach (var authority in items)
            {
                if (authority is IEditorAuthority)
                    _editorAuthorities.Add(authority as IEditorAuthority);

                if (authority is ILockAuthority)
                    _lockAuthorities.Add(authority as ILockAuthority);

                if (authority is IProjectAuthority)
                    _projectAuthorities.Add(authority as IProjectAuthority);

                // Only items that are also BarItem instances get the logging hook; other authority
                // types are just filed into their lists.
                var barItem = authority as BarItem;
                if (barItem != null)
                {
                    barItem.BeforeCommandExecute += BarItem_BeforeCommandExecute;
                }
            }
        }

        private void BarItem_BeforeCommandExecute(object sender, ItemClickEventArgs e)
        {
            // Log name is the item's Content text, falling back to Hint when Content is null or
            // empty. With neither set, the name is empty.
            var funcName = (e.Item.Content != null && !string.IsNullOrEmpty(e.Item.Content.ToString())) ? e.Item.Content.ToString() : (e.Item.Hint?.ToString() ?? string.Empty);
            SoftService.SensorsFuncCommand($"{e.Item.BarItemName}", funcName);
        }

        public void EnableLockAuthority(bool hasAuthority)
        {
            _lockAuthorities.ForEach(x => x.LockAvailable = hasAuthority);
        }

        public void EnableEditorAuthority(bool hasAuthority)
        {
            _editorAuthorities.ForEach(x => x.EditorAvailable = hasAuthority);
        }

        public void EnableProjectAuthority(bool hasAuthority)
        {
            _projectAuthorities.ForEach(x => x.ProjectAvailable = hasAuthority);
        }

        /// <summary>
        /// Matches AuthorityKey with ordinal, case-sensitive equality. Items with a null key are
        /// skipped, and a null name matches nothing.
        /// </summary>
        public void EnableEditorAuthorityByName(bool hasAuthority, string name)
        {
            _editorAuthorities.ForEach(x =>
            {
                if (x.AuthorityKey != null && x.AuthorityKey.Equals(name))
                {
                    x.EditorAvailable = hasAuthority;
                }
            });
        }

        /// <summary>
        /// Appends without removing duplicates; passing null makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public void AddLockAuthorityItems(ILockAuthority[] items)
        {
            _lockAuthorities.AddRange(items);
        }

        public void AddEditorAuthorityItems(IEditorAuthority[] items)
        {
            _editorAuthorities.AddRange(items);
        }
    }
}
