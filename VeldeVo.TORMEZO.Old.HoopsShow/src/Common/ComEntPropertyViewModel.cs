/*
 * Backs the component property dialog: the constructor only stores the model database path, object
 * ID and floor ID, and Load later fetches that component's parameters from ComponentService and
 * publishes them by replacing ComEntParams.
 */
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.HoopsShow.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 构件属性对话框ViewModel
    /// </summary>
    [DevExpress.Mvvm.DataAnnotations.POCOViewModel]
    public class ComEntPropertyViewModel
    {
        protected string _modelDbFilePath;
        private int objID;
        private int floorID;
        
        public ObservableCollection<ComEntParam> ComEntParams
        {
            get
            {
                return comEntParams;
            }
            set
            {
                comEntParams = value;
                this.RaisePropertyChanged(x => x.ComEntParams);
            }
        }

        private ObservableCollection<ComEntParam> comEntParams = new ObservableCollection<ComEntParam>();

        private ComponentService componentservice = null;

        public ComEntPropertyViewModel(string modelDbFile, int objID, int floorID)
        {
            this._modelDbFilePath = modelDbFile;
            this.objID = objID;
            this.floorID = floorID;
        }

        /// <summary>
        /// 通过委托加载属性
        /// </summary>
        public void Load()
        {
            // Load returns at once; a pool task waits 200 ms, then queues the query onto the
            // application dispatcher, so the service call and the collection swap both run on the
            // UI thread.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(200);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    componentservice = new ComponentService();
                    List<ComEntParam> paramList=componentservice.GetComEntParams(this._modelDbFilePath, this.objID, this.floorID);
                    // Assigning a new collection through the property raises one change
                    // notification instead of one per item.
                    this.ComEntParams =new ObservableCollection<ComEntParam>(paramList);
                }));
            });
        }

        /// <summary>
        /// Builds the instance through ViewModelSource, whose generated subclass provides the
        /// change notification raised by the ComEntParams setter.
        /// </summary>
        public static ComEntPropertyViewModel Create(string modelDbFile,int objID,int floorID)
        {
            return ViewModelSource.Create(() => new ComEntPropertyViewModel(modelDbFile,objID,floorID));
        }
    }
}
