/*
 * Exposes two static yes/no settings read from TableConfigSet. When a setting is still null, the
 * getter sends a null string through the MvvmLight default messenger on the table-config token and
 * reads the setting again. Handlers registered for that token run inside Send, so they have a
 * chance to fill the value before the second read. If the value is still null after that, the
 * getter falls back to true, so callers never see a null.
 */
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.GARTEREL.Pack.ConfigOper
{
    public class  GetTableConfigServic
    {


        /// <summary>
        /// 原电芯箱参数配置
        /// </summary>
        public static bool AutoFillNumber
        {
            get
            {
                return GetAutoFillNumber();
            }
        }

        /// <summary>
        /// 学习库加载配置
        /// </summary>
        public static bool AutoImportLearnData
        {
            get
            {
                return GetAutoImportLearnData();
            }
        }


        /// <summary>
        /// 补齐电芯
        /// </summary>
        /// <returns></returns>
        private static bool GetAutoFillNumber()
        {
            // Non-null means the setting is already loaded; no message is sent in that case.
            var result = TableConfigSet.AutoFillNumber;
            if (result != null)
            {
                result = TableConfigSet.AutoFillNumber;
                return result ?? true;
            }
            else
            {
                // The null payload carries no data; the token alone asks listeners to load the
                // table configuration.
                Messenger.Default.Send<string>(null, Constant.MessageTokens.TableConfigMessageToken);
                result = TableConfigSet.AutoFillNumber;
                return result ?? true;
            }
        }

        /// <summary>
        /// Follows the same read, request, reread and default-to-true steps as GetAutoFillNumber,
        /// for the learning-data setting.
        /// </summary>
        private static bool GetAutoImportLearnData()
        {
            var result = TableConfigSet.AutoImportLearnData;
            if (result != null)
            {
                result = TableConfigSet.AutoImportLearnData;
                return result ?? true;
            }
            else
            {
                Messenger.Default.Send<string>(null, Constant.MessageTokens.TableConfigMessageToken);
                result = TableConfigSet.AutoImportLearnData;
                return result ?? true;
            }
        }
    }
}
