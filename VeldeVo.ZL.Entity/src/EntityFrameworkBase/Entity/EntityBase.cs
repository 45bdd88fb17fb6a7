/*
 * Generic base for entities keyed by an equatable type TKey, exposing a single Id as the primary
 * key.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Entity
{
    public abstract class EntityBase<TKey>:IEntity<TKey> where TKey:IEquatable<TKey>
    {
        /// <summary>
        /// Because the key uses DatabaseGeneratedOption.None, the database never fills it, so
        /// callers must set Id before inserting.
        /// </summary>
        private TKey m_Id;
        /// <summary>
        /// 主键
        /// </summary>
        [DisplayName("主键")]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public TKey Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
    }
}
