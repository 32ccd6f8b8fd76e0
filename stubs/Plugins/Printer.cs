// Stand-in for the Android printer plug-in (AndroidPrintWrapper, PrintItems, PrinterEvent): each
// slip is formatted as plain text from the values it is given and written to standard output and
// to the printer output file (setting GAME_PRINTER_OUT, default printer-out.txt in the data
// folder). The stand-in printer is always there and connects at once; the printer chosen in the
// settings is kept where the game reads it (ZPlayerPrefs PrinterAddress and PrinterName).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class PrintItems
{
    public string Item { get; set; }
    public string Point { get; set; }
}

/// <summary>An event the printer raises; ToString gives its code.</summary>
public class PrinterEvent
{
    public int Code { get; set; }
    public override string ToString() { return Code.ToString(); }
}

public class AndroidPrintWrapper
{
    public const string StandInAddress = "00:00:00:00:00:01";
    public const string StandInName = "Stand-in printer";
    private const int StateConnected = 3;

    private Action<int> onState;
    private Action<int> onError;
    private Action<PrinterEvent> onEvent;

    public static string OutputFile
    {
        get
        {
            var path = Environment.GetEnvironmentVariable("GAME_PRINTER_OUT");
            return string.IsNullOrEmpty(path) ? Path.Combine(Application.persistentDataPath, "printer-out.txt") : path;
        }
    }

    public void Init(Action<int> onState, Action<int> onError, Action<PrinterEvent> onEvent)
    {
        this.onState = onState;
        this.onError = onError;
        this.onEvent = onEvent;
    }

    public void Destroy() { onState = null; onError = null; onEvent = null; }

    public void ConnectPrinter() { onState?.Invoke(StateConnected); }

    public Dictionary<string, string> PrinterList() { return new Dictionary<string, string> { { StandInAddress, StandInName } }; }

    public void SavePrinterAddress(string printerAddress, string printerName)
    {
        ZPlayerPrefs.SetString("PrinterAddress", printerAddress);
        ZPlayerPrefs.SetString("PrinterName", printerName);
    }

    private static void Print(string title, IEnumerable<string> lines)
    {
        var sb = new StringBuilder();
        sb.AppendLine("----- " + title + " -----");
        foreach (var l in lines) sb.AppendLine(l);
        sb.AppendLine("-----");
        Console.Write(sb.ToString());
        File.AppendAllText(OutputFile, sb.ToString());
    }

    public void PrintTicket(string brandName, string retailerCode, string drawName, int gameID, DateTime drawTime, DateTime ticketTime,
        decimal totalPoint, List<PrintItems> details, string barcode, string logo, bool duplicate, decimal totalQuantity, bool doubleRow)
    {
        var lines = new List<string> { brandName, $"Retailer: {retailerCode}", $"Game: {drawName}", $"Draw: {gameID} {drawTime:dd-MM-yyyy hh:mm tt}", $"Ticket time: {ticketTime:dd-MM-yyyy hh:mm:ss tt}" };
        if (duplicate) lines.Add("DUPLICATE");
        var items = details.Select(d => $"{d.Item} x {d.Point}").ToList();
        if (doubleRow)
            for (int i = 0; i < items.Count; i += 2) lines.Add(i + 1 < items.Count ? $"{items[i],-20}{items[i + 1]}" : items[i]);
        else lines.AddRange(items);
        lines.Add($"Quantity: {totalQuantity}  Total: {totalPoint}");
        lines.Add($"Barcode: {barcode}");
        Print("TICKET", lines);
    }

    public void PrintCancel(string brandName, string retailerCode, string drawName, string ticketID, int gameID, DateTime drawTime, decimal playPoint, DateTime cancelTime, string logo)
    {
        Print("CANCEL", new[] { brandName, $"Retailer: {retailerCode}", $"Game: {drawName}", $"Ticket: {ticketID}", $"Draw: {gameID} {drawTime:dd-MM-yyyy hh:mm tt}", $"Points: {playPoint}", $"Cancelled: {cancelTime:dd-MM-yyyy hh:mm:ss tt}" });
    }

    public void PrintClaim(string brandName, string retailerCode, string drawName, string ticketID, int gameID, DateTime drawTime, decimal playPoint, decimal claimPoint, DateTime claimTime, string logo)
    {
        Print("CLAIM", new[] { brandName, $"Retailer: {retailerCode}", $"Game: {drawName}", $"Ticket: {ticketID}", $"Draw: {gameID} {drawTime:dd-MM-yyyy hh:mm tt}", $"Points: {playPoint}", $"Claimed: {claimPoint}", $"Claim time: {claimTime:dd-MM-yyyy hh:mm:ss tt}" });
    }

    public void PrintSaleReport(string brandName, string retailerCode, string retailerName, DateTime from, DateTime to, decimal totalSale, decimal totalClaim,
        decimal totalCommission, decimal totalBonus, decimal totalNTP, DateTime reportTime, string logo, decimal operatorBalance)
    {
        Print("SALE REPORT", new[] { brandName, $"Retailer: {retailerCode} {retailerName}", $"From: {from:dd-MM-yyyy}  To: {to:dd-MM-yyyy}", $"Sale: {totalSale}", $"Claim: {totalClaim}",
            $"Commission: {totalCommission}", $"Bonus: {totalBonus}", $"NTP: {totalNTP}", $"Balance: {operatorBalance}", $"Printed: {reportTime:dd-MM-yyyy hh:mm:ss tt}" });
    }

    public void TestPrint(string brandName) { Print("TEST PRINT", new[] { brandName, "Printer works" }); }
}
