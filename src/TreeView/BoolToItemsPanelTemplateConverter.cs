/*
 * Rejects reverse conversion: ConvertBack always throws NotSupportedException, so any binding that
 * uses this converter must stay one-way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TreeView
{
    public partial class BoolToItemsPanelTemplateConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
