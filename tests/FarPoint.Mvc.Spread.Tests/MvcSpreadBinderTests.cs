/*
 * Binds an FpSpread action parameter from posted form values through the binder its MvcSpread
 * attribute supplies, as an MVC host would, and then calls the action. The GridController actions
 * differ only in the attribute argument: true, false or a group name. The tests check which form
 * key is read and what a missing value yields.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web.Mvc;
using FarPoint.Mvc.Spread;
using FarPoint.Web.Spread;
using Xunit;

public class GridController : Controller
{
    /// <summary>
    /// Returns new when there is no active sheet or cell text, which the test expects for a missing
    /// value when create is on.
    /// </summary>
    public string Save([MvcSpread(true)] FpSpread grid) => grid.ActiveSheetView?.Cells[1, 1].Text ?? "new";
    public FpSpread Find([MvcSpread(false)] FpSpread grid) => grid;
    public FpSpread Grouped([MvcSpread("orders")] FpSpread grid) => grid;
}

public class MvcSpreadBinderTests
{
    // The host's part: bind each parameter through its attribute's binder from the posted form, then call the action.
    private static object Post(string action, NameValueCollection form)
    {
        MethodInfo method = typeof(GridController).GetMethod(action);
        ParameterInfo parameter = method.GetParameters()[0];
        var attribute = (CustomModelBinderAttribute)parameter.GetCustomAttributes(typeof(CustomModelBinderAttribute), false)[0];
        var context = new ModelBindingContext
        {
            ModelName = parameter.Name,
            ValueProvider = new FormCollection(form),
        };
        object value = attribute.GetBinder().BindModel(new ControllerContext(), context);
        return method.Invoke(new GridController(), new[] { value });
    }

    [Fact]
    public void PostedSpreadIsBoundUnderTheParameterName()
    {
        // A tab separates cells and a newline separates rows, so cell [1, 1] is 23.5; the other
        // key is ignored.
        var form = new NameValueCollection { { "grid", "Site\tTemp\nNL4-1\t23.5" }, { "other", "x" } };
        Assert.Equal("23.5", Post("Save", form));
    }

    [Fact]
    public void MissingSpreadIsNewWithCreateAndNullWithout()
    {
        Assert.Equal("new", Post("Save", new NameValueCollection()));
        Assert.Null(Post("Find", new NameValueCollection { { "other", "x" } }));
    }

    [Fact]
    public void GroupedSpreadIsTakenFromItsGroupOnly()
    {
        // A bare grid key is not read when a group is set; the key has to be orders.grid.
        Assert.Null(Post("Grouped", new NameValueCollection { { "grid", "a" } }));
        var spread = (FpSpread)Post("Grouped", new NameValueCollection { { "orders.grid", "a\tb" } });
        Assert.Equal("grid", spread.ID);
        Assert.Equal("b", spread.ActiveSheetView.Cells[0, 1].Text);
    }

    [Fact]
    public void NullGroupIsRefused()
    {
        Assert.Throws<ArgumentNullException>(() => new MvcSpreadAttribute(null, true));
    }
}
