/*
 * Unity component that hands ticket, cancel, claim and sales-report printing to an
 * AndroidPrintWrapper. It also turns the wrapper's state, error and event callbacks into the
 * shared flags Static_PrinterVariable.IsConnected and HasError, plus popups. Start creates the
 * wrapper and registers the three callbacks, so every other method depends on Start having run.
 * Ticket, cancel and claim printing first check the matching setting in
 * Static_RuntimeVariable.Retailer_Data and do nothing when it is off, while report printing has no
 * such check. Brand name, logo location and retailer code are read from static state rather than
 * from parameters.
 */
using Static;
using System;
using Assets.scripts.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.scripts.Print
{
    public class PrintHandler : MonoBehaviour
    {
        [SerializeField]
        public popupScript popupMsg;
        AndroidPrintWrapper androidPrintWrapper;

        // Start is called before the first frame update
        void Start()
        {
            androidPrintWrapper = new AndroidPrintWrapper();
            // The three handler methods of this class are registered as callbacks;
            // SavePrinterAddress registers the same three again after recreating the connection.
            androidPrintWrapper.Init(onState:onState, onError:onError, onEvent: onEvent);
        }

        public void PrintTicket(string drawName, string GSTNO, int gameID, DateTime drawTime, DateTime TicketTime,
            decimal totalPoint, List<global::Models.TicketPost_Request.TicketDetails> Details, string ticketID, bool Duplicate, bool DoubleRow, int GametypeID)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintTicket)            
                return;

            // The total quantity is the sum of Qnty over all lines: lines of 2 and 3 give 5, and
            // an empty list gives 0.
            var _totalQuantity = Details.Sum(x => x.Qnty);
            // Each line is reduced to its Item and its Point, converted to a string, for the
            // wrapper.
            var _details = Details.Select(x => new PrintItems()
            {
                Item = x.Item,
                Point = Convert.ToString(x.Point)
            }).ToList();

            // The ticket ID is wrapped on both sides with Static_Keyboard.Key_Barcode before it is
            // passed on as the barcode text.
            androidPrintWrapper.PrintTicket(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, gameID,
                drawTime, TicketTime, totalPoint, _details, Static_Keyboard.Key_Barcode + ticketID + Static_Keyboard.Key_Barcode,
                Static_BrandVariable.PrintLogoLocation, Duplicate, _totalQuantity, DoubleRow);
        }

        public void PrintCancel(string drawName, string ticketID, int gameID, DateTime drawtime, decimal playPoint, DateTime cancelTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintCancel)
                return;

            androidPrintWrapper.PrintCancel(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID, gameID, drawtime,
                playPoint, cancelTime, Static_BrandVariable.PrintLogoLocation);
        }

        public void PrintClaim(string drawName, string ticketID, int gameID, DateTime drawtime, decimal playPoint, decimal claimPoint, DateTime ClaimTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintClaim)
                return;

            androidPrintWrapper.PrintClaim(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID,
                gameID, drawtime, playPoint, claimPoint, ClaimTime, Static_BrandVariable.PrintLogoLocation);
        }

        public void PrintReport(string retailerCode, string retailerName, DateTime reportDateFrom, DateTime reportDateTo,
            decimal totalSalePoint, decimal totalClaimPoint, decimal totalEndPoint, decimal totalCommiPoint,
            decimal totalBonusPoint, decimal totalNTP, DateTime reportTime, decimal OperatorBalance = 0)
        {
            // The retailer code sent comes from Retailer_Data, and OperatorBalance is 0 when the
            // caller omits it.
            androidPrintWrapper.PrintSaleReport(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, retailerName, reportDateFrom,
                reportDateTo, totalSalePoint, totalClaimPoint, totalCommiPoint, totalBonusPoint, totalNTP, reportTime,
                Static_BrandVariable.PrintLogoLocation, OperatorBalance);
        }

        public Dictionary<string, string> PrinterList()
        {
            return androidPrintWrapper.PrinterList();
        }

        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            // The order matters: Destroy, then Init with the same callbacks, then ConnectPrinter,
            // so the connection attempt runs on a freshly initialized wrapper. Unlike
            // ConnectPrinter below, this path checks neither IsConnected nor the saved address.
            androidPrintWrapper.SavePrinterAddress(printerAddress, printerName);

            androidPrintWrapper.Destroy();
            androidPrintWrapper.Init(onState: onState, onError: onError, onEvent: onEvent);
            androidPrintWrapper.ConnectPrinter();
        }

        public void TestPrint()
        {
            androidPrintWrapper.TestPrint(Static_BrandVariable.BrandName);
        }
        public void ConnectPrinter()
        {
            // An existing connection is kept, and no second attempt is made.
            if (Static_PrinterVariable.IsConnected)
                return;

            string printerAddress = string.Empty;
            // A missing key and an empty stored value both end in the warning popup below.
            if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterAddress))
            {
                printerAddress = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);
            }

            if (string.IsNullOrEmpty(printerAddress))
            {
                popupMsg.ShowPopup(Static_FixedVariable.Message_PrinterNotSelected, ErrorSeverity.Warning);
                return;
            }

            // The address is only checked here; it is not passed on, because the wrapper's
            // ConnectPrinter takes no arguments.
            androidPrintWrapper.ConnectPrinter();
        }

        public void onState(int stateCode)
        {
            // A case with a when guard lets each code be compared against static values, which
            // plain case labels could only do if they were constants.
            switch (stateCode)
            {
                // Any of the BT, USB or WIFI connected codes marks the printer connected and
                // clears HasError.
                case var _ when stateCode == Static_PrinterVariable.BT_STATE_CONNECTED || stateCode == Static_PrinterVariable.USB_STATE_CONNECTED || stateCode == Static_PrinterVariable.WIFI_STATE_CONNECTED:
                    Static_PrinterVariable.IsConnected = true;
                    Static_PrinterVariable.HasError = false;
                    popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(stateCode), ErrorSeverity.Success);
                    break;
                // A disconnect also clears HasError, but it shows a Danger popup. Codes matching
                // neither group leave both flags and the UI untouched.
                case var _ when stateCode == Static_PrinterVariable.BT_STATE_DISCONNECTED || stateCode == Static_PrinterVariable.USB_STATE_DISCONNECTED || stateCode == Static_PrinterVariable.WIFI_STATE_DISCONNECTED:
                    Static_PrinterVariable.IsConnected = false;
                    Static_PrinterVariable.HasError = false;
                    popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(stateCode), ErrorSeverity.Danger);
                    break;
                default:
                    break;
            }
        }

        public void onError(int errorCode)
        {
            // Every error code sets HasError; in this class, only a later connect or disconnect
            // state clears it again.
            Static_PrinterVariable.HasError = true;
            popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(errorCode), ErrorSeverity.Danger);
        }

        public void onEvent(PrinterEvent printerEvent)
        {
            // The event's string form is parsed as an integer. Text that isn't numeric leaves
            // _code at 0, which matches only if CONTEXT_ERROR is 0.
            int.TryParse(printerEvent.ToString(), out var _code);
            switch (_code)
            {
                // CONTEXT_ERROR is the only event acted on; it sets HasError and shows its
                // message, and all other codes are ignored.
                case var _ when _code == Static_PrinterVariable.CONTEXT_ERROR:
                    Static_PrinterVariable.HasError = true;
                    popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(_code), ErrorSeverity.Danger);
                    break;
                default:
                    break;
            }
        }
    }


}
