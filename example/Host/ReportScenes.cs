// The report scenes of the scene table: sale report, results, point log and the ticket screen,
// with the list cells their grids copy (a child per view the cell's views holder looks up).
using System;
using System.Linq;
using System.Reflection;
using Assets.scripts.Print;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Register call below pairs a scene name with the root component types it holds and a Setup
/// callback that fills in what those roots need after they are built.
/// </summary>
public static class ReportScenes
{
    /// <summary>The report page's script (internal to the game's assembly).</summary>
    private static readonly Type ReportSceneType = typeof(RetailerReport).Assembly.GetType("Assets.scripts.Pages.ReportScene");

    public static void Register()
    {
        SceneManager.Register(Static_FixedVariable.scene_Reports, new SceneSpec
        {
            Roots = new[] { typeof(PrintHandler), ReportSceneType },
            Setup = scene =>
            {
                // The page component's type is only known through reflection, so it is found as
                // the first root carrying it rather than through scene.Get; First throws if no
                // root has it.
                var page = scene.Roots.Select(r => r.GetComponent(ReportSceneType)).First(c => c != null);
                Report(scene, scene.Get<RetailerReport>());
                // Each error category the dialog sends is passed to the page's
                // OnSystemError_Handler through a reflected call.
                Dialogs(scene, c => ReportSceneType.GetMethod("OnSystemError_Handler").Invoke(page, new object[] { c }));
            }
        });
        SceneManager.Register(Static_FixedVariable.scene_Results, new SceneSpec
        {
            Roots = new[] { typeof(ResultScene) },
            Setup = scene =>
            {
                Results(scene, scene.Get<ResultHistory>());
                Dialogs(scene, scene.Get<ResultScene>().OnSystemError_Handler);
            }
        });
        SceneManager.Register(Static_FixedVariable.SceneName_LogReport, new SceneSpec
        {
            Roots = new[] { typeof(PointLog) },
            Setup = scene =>
            {
                Cell<PointLogViewsHolder>(scene, scene.Get<PointLogGridAdapter>());
                Dialogs(scene, scene.Get<PointLog>().OnSystemError_Handler);
            }
        });
        SceneManager.Register(Static_FixedVariable.SceneName_TicketDetails, new SceneSpec
        {
            Roots = new[] { typeof(PrintHandler), typeof(TicketDetails) },
            Setup = scene =>
            {
                // The ticket screen holds all four report views as tab pages, so each is set up
                // here in the same way its own scene sets it up.
                var tickets = scene.Get<TicketDetails>();
                var ticketGrid = scene.Get<TicketGridAdapter>();
                var report = scene.Get<RetailerReport>();
                var results = scene.Get<ResultHistory>();
                var log = scene.Get<PointLogGridAdapter>();
                Cell<TicketViewsHolder>(scene, ticketGrid);
                var ticketDate = typeof(TicketDetails).GetField("_ticketDate", BindingFlags.NonPublic | BindingFlags.Instance);
                // _ticketDate is private, so it is read and written back through reflection after
                // Own gives the page a picker of its own.
                ticketDate.SetValue(tickets, Own(scene, tickets, (DateSelector)ticketDate.GetValue(tickets), "_ticketDate"));
                Report(scene, report);
                Results(scene, results);
                Cell<PointLogViewsHolder>(scene, log);
                // Only the views holder field named backgroundImage maps to a child with a
                // capitalised name; every other field keeps its own name.
                Cell<TicketChildItemViewsHolder>(scene, scene.Get<TicketItemGridAdapter>(), n => n == "backgroundImage" ? "BackgroundImage" : n);
                scene.Get<TicketItemDetails>().gameObject.SetActive(false);
                var tabs = scene.Get<TabController>();
                // The order fixes the tab indexes: 0 is the ticket grid, 1 the sale report, 2 the
                // results and 3 the point log.
                tabs.TabPages.AddRange(new[] { ticketGrid.gameObject, report.gameObject, results.gameObject, log.gameObject });
                // Only the first page, the ticket grid, stays active at start.
                foreach (var p in tabs.TabPages.Skip(1)) p.SetActive(false);
                tabs.TabChanged.AddListener(tickets.TabLoad);
                Dialogs(scene, tickets.OnSystemError_Handler);
            }
        });
    }

    /// <summary>The scene's error dialog wired to its page's handler; its popups start hidden.</summary>
    private static void Dialogs(SceneObjects scene, UnityEngine.Events.UnityAction<Assets.scripts.Utility.ErrorCategory> handler)
    {
        var box = scene.Get<ErrorMessageBox>();
        SceneTable.ErrorDialog(box, handler, box.CloseError);
        // GetComponentsInChildren is passed true so that popups already inactive are found as
        // well, and all of them start hidden.
        foreach (var popup in scene.Roots.SelectMany(r => r.GetComponentsInChildren<popupScript>(true))) popup.gameObject.SetActive(false);
    }

    private static void Report(SceneObjects scene, RetailerReport report)
    {
        Cell<RetailerSaleReportViewsHolder>(scene, report.grid);
        report.DateFrom = Own(scene, report, report.DateFrom, "DateFrom");
        report.DateTo = Own(scene, report, report.DateTo, "DateTo");
    }

    /// <summary>The owner's own date picker: one the scene rule shared with another field is replaced.</summary>
    private static DateSelector Own(SceneObjects scene, Component owner, DateSelector picker, string name)
    {
        // A picker is kept only if it is a direct child of the owner and named after the field.
        // For example, if DateFrom and DateTo both hold one picker named DateFrom, DateFrom keeps
        // it and DateTo gets a new child named DateTo.
        return picker.transform.parent == owner.transform && picker.name == name ? picker : scene.Add<DateSelector>(owner.transform, name);
    }

    /// <summary>The result list's three row layouts: draw time and up to twenty results.</summary>
    private static void Results(SceneObjects scene, ResultHistory history)
    {
        history._SelectedDate = Own(scene, history, history._SelectedDate, "_SelectedDate");
        // The three row layouts are private fields of ResultHistory, read by name; each gets the
        // same twenty-one text children.
        foreach (var name in new[] { "RowPrefab100D", "RowPrefab20D", "RowPrefabNormal" })
        {
            var row = (RectTransform)typeof(ResultHistory).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(history);
            scene.Add<Text>(row, "DrawTime");
            // The "00" format pads the index, so i = 5 gives Result05; the names run from Result00
            // to Result19.
            for (int i = 0; i < 20; i++) scene.Add<Text>(row, "Result" + i.ToString("00"));
            // The rows are templates, so they are hidden like the grid cells.
            row.gameObject.SetActive(false);
        }
    }

    /// <summary>The grid's cell: a child for each view of the views holder, named as it looks it up.</summary>
    private static void Cell<TViewsHolder>(SceneObjects scene, Component grid, Func<string, string> childName = null)
    {
        var cell = new GameObject("Cell");
        cell.transform.SetParent(grid.transform);
        // Only public instance fields whose type derives from Component get a child, which is
        // added with that field's component type.
        foreach (var f in typeof(TViewsHolder).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
            scene.Add(cell.transform, childName == null ? f.Name : childName(f.Name), f.FieldType);
        // The cell is kept inactive so that it serves only as the grid's template.
        cell.SetActive(false);
        // The cell is set as the grid's CellPrefab through Parameters.Grid, with each member read
        // by reflection from the grid's own type.
        var parameters = grid.GetType().GetProperty("Parameters").GetValue(grid);
        var config = parameters.GetType().GetField("Grid").GetValue(parameters);
        config.GetType().GetField("CellPrefab").SetValue(config, (RectTransform)cell.transform);
    }
}
