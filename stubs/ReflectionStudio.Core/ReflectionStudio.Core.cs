// Stand-in for the ReflectionStudio.Core library, which no registry serves: only what EK03HISTORY uses.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}

namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        public static void Error(string message, Exception ex)
        {
            Console.Error.WriteLine(ex.Message + Environment.NewLine + message);
        }
    }
}

namespace ReflectionStudio.Core.Helpers
{
    public class LongOperation : IDisposable
    {
        private readonly FrameworkElement owner;

        public LongOperation(FrameworkElement owner, string message)
        {
            this.owner = owner;
            this.owner.Cursor = Cursors.Wait;
        }

        public void Dispose()
        {
            this.owner.Cursor = null;
        }
    }
}

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
