/* Stand-in for the two profile functions of Windows' kernel32 that nsDef calls,
 * GetPrivateProfileString and WritePrivateProfileString, on plain INI files
 * ("[section]" lines and "key=value" lines). The path is opened as given, as Mono
 * opens the program's own paths. Built into libkernel32.so beside NewsClipping.exe. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The whole file in a new buffer, or NULL when it can't be read. */
static char *read_all(const char *path)
{
	FILE *f = fopen(path, "rb");
	char *text;
	long size;

	if (!f)
		return NULL;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	fseek(f, 0, SEEK_SET);
	text = calloc(1, size + 1);
	if (fread(text, 1, size, f) != (size_t)size)
		text[0] = 0;
	fclose(f);
	return text;
}

/* Cuts the next line off *rest, without its line end. */
static char *next_line(char **rest)
{
	char *line = *rest, *end = strchr(line, '\n');
	size_t len;

	if (end)
		*end++ = 0;
	else
		end = line + strlen(line);
	*rest = end;
	len = strlen(line);
	if (len && line[len - 1] == '\r')
		line[len - 1] = 0;
	return line;
}

static int is_section(const char *line, const char *section)
{
	size_t len = strlen(section);
	return strncasecmp(line + 1, section, len) == 0 && line[len + 1] == ']';
}

/* The value of line when it sets key, else NULL. */
static const char *value_of(const char *line, const char *key)
{
	size_t len = strlen(key);
	return strncasecmp(line, key, len) == 0 && line[len] == '=' ? line + len + 1 : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *deflt,
	char *buffer, int size, const char *path)
{
	char *text = read_all(path), *rest = text, *line;
	const char *value = deflt ? deflt : "";
	int in_section = 0;
	size_t len;

	while (rest && *rest) {
		line = next_line(&rest);
		if (line[0] == '[')
			in_section = is_section(line, section);
		else if (in_section && value_of(line, key)) {
			value = value_of(line, key);
			break;
		}
	}
	len = strlen(value);
	if (len > (size_t)size - 1)
		len = size - 1;
	memcpy(buffer, value, len);
	buffer[len] = 0;
	free(text);
	return (int)len;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value,
	const char *path)
{
	char *text = read_all(path), *rest, *line;
	int in_section = 0, done = 0;
	FILE *f;

	if (!text)
		text = calloc(1, 1);
	f = fopen(path, "w");
	if (!f) {
		free(text);
		return 0;
	}
	rest = text;
	while (*rest) {
		line = next_line(&rest);
		if (line[0] == '[') {
			if (in_section && !done)
				done = fprintf(f, "%s=%s\r\n", key, value);
			in_section = is_section(line, section);
		} else if (in_section && !done && value_of(line, key)) {
			done = fprintf(f, "%s=%s\r\n", key, value);
			continue;
		}
		fprintf(f, "%s\r\n", line);
	}
	if (!done) {
		if (!in_section)
			fprintf(f, "[%s]\r\n", section);
		fprintf(f, "%s=%s\r\n", key, value);
	}
	fclose(f);
	free(text);
	return 1;
}
