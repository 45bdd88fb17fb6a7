/*
 * Holds the visibility of six right-click menu entries for the template view. Each entry is
 * exposed as a property whose setter goes through MvvmLight's Set, so a bound menu item shows or
 * hides when its value changes.
 */
using GalaSoft.MvvmLight;
using System.Windows;

namespace VeldeVo.ZL.Entity.Models
{
    public class TemplateRightKeyDisplayModel : ObservableObject
    {
        private Visibility expandnode;
        private Visibility flodnode;
        private Visibility search;
        private Visibility buildtable;
        private Visibility importtemplatepacket;
        private Visibility removetemplatepacket;

        public Visibility ExpandNode
        {
            get
            {
                return expandnode;
            }

            set
            {
                // Set raises PropertyChanged only when the new value differs, so reassigning the
                // current visibility sends no notification.
                Set<Visibility>(ref expandnode,value);
            }
        }

        public Visibility FlodNode
        {
            get
            {
                return flodnode;
            }

            set
            {
                Set<Visibility>(ref flodnode, value);
            }
        }


        public Visibility Search
        {
            get
            {
                return search;
            }

            set
            {
                Set<Visibility>(ref search, value);
            }
        }

        public Visibility BuildTable
        {
            get
            {
                return buildtable;
            }

            set
            {
                Set<Visibility>(ref buildtable, value);
            }
        }

        public Visibility ImportTemplatePacket
        {
            get
            {
                return importtemplatepacket;
            }

            set
            {
                Set<Visibility>(ref importtemplatepacket, value);
            }
        }

        public Visibility RemoveTemplatePacket
        {
            get
            {
                return removetemplatepacket;
            }

            set
            {
                Set<Visibility>(ref removetemplatepacket, value);
            }
        }

        /// <summary>
        /// Only ExpandNode is collapsed here. The other five fields keep the enum default,
        /// Visibility.Visible, so a new model shows every entry except expanding a node until its
        /// owner changes them.
        /// </summary>
        public TemplateRightKeyDisplayModel()
        {
            expandnode = Visibility.Collapsed;
        }
    }
}
