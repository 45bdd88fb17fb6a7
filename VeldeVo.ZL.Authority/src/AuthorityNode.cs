/*
 * Defines the authority data model: a generic binary node, the plain AuthorityItem record, and
 * AuthorityCategory, a lazily created single instance holding a fixed template tree. The template
 * links items through Id and ParentId rather than object references, and OrderId ranks siblings.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Authority
{
    /// <summary>
    /// Holds one payload and two child links; nothing here keeps the tree balanced or ordered.
    /// </summary>
    public class BinaryNode<T> where T : INode
    {
        public T Data { get; set; }
        public BinaryNode<T> LeftChildren { get; set; }
        public BinaryNode<T> RightChildren { get; set; }
    }

    public class AuthorityCategory
    {
        private readonly List<IAuthority> _templateCategory;

        private static AuthorityCategory _instance;

        private static readonly object Lock = new object();

        /// <summary>
        /// Hands out the underlying list itself, so additions or removals by any caller change the
        /// template for everyone.
        /// </summary>
        public List<IAuthority> TemplateCategory
        {
            get { return _templateCategory; }
        }

        public static AuthorityCategory Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from building two
                // instances.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                            _instance = new AuthorityCategory();
                    }
                }
                return _instance;
            }
        }

        private AuthorityCategory()
        {
            _templateCategory = new List<IAuthority>();

            // Two roots with ParentId -1 (Ids 91 and 117), each with two children pointing back by
            // ParentId. For example, Id 93 has ParentId 91 and OrderId 2, so it sorts after 92
            // under that root. Allow is left false on all six.
            var entCategory = CreatedAuthorityItem(91, -1, "设备专业化管理", 1, "企业级分类管理权限", "EnterpriseCategoryAuthority");
            var entCategoryRy = CreatedAuthorityItem(92, 91, "角色管理", 1, "企业级分类管理权限", "RoleManageAuthority");
            var entCategoryXm = CreatedAuthorityItem(93, 91, "项目管理", 2, "企业级分类管理权限", "ProjectManageAuthority");

            var devCategory = CreatedAuthorityItem(117, -1, "数据交互分析", 2, "企业级分类管理权限", "DeviceCategoryAuthority");
            var devCategoryJcgn = CreatedAuthorityItem(118, 117, "项目管理", 1, "企业级分类管理权限", "BasicManageAuthority");
            var devCategoryYwgn = CreatedAuthorityItem(163, 117, "特征量监测", 2, "企业级分类管理权限", "FuncManageAuthority");

            TemplateCategory.Add(entCategory);
            TemplateCategory.Add(entCategoryRy);
            TemplateCategory.Add(entCategoryXm);

            TemplateCategory.Add(devCategory);
            TemplateCategory.Add(devCategoryJcgn);
            TemplateCategory.Add(devCategoryYwgn);
        }

        private IAuthority CreatedAuthorityItem(int id, int parentId, string nNodeName,
            int orderId, string authorityGroup, string authorityKey)
        {
            IAuthority authoityItem = new AuthorityItem
            {
                Id = id,
                ParentId = parentId,
                NNodeName = nNodeName,
                OrderId = orderId,
                AuthorityGroup = authorityGroup,
                AuthorityKey = authorityKey
            };
            return authoityItem;
        }
    }

    public class AuthorityItem : IAuthority, INode
    {
        public string NNodeName { get; set; }
        public int Id { get; set; }
        public int ParentId { get; set; }
        public int OrderId { get; set; }
        public string AuthorityGroup { get; set; }
        public bool Allow { get; set; }
        public string AuthorityKey { get; set; }
    }
}
