/*
 * Form data for account registration: the account, a validation number, reg_account_hide and a
 * nullable send type.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class RegAccountForm
    {
        public string reg_account { get; set; }
        public string valid_no { get; set; }

        public string reg_account_hide { get; set; }
        public byte? send_Type { get; set; }

       
    }
}
